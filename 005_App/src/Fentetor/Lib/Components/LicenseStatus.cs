/*
 * Enumerates sixteen license check outcomes, covering valid and trial states, expiry, key,
 * network, connectivity, version and lost-license states.
 */
namespace Fentetor.Lib.Components;

public enum LicenseStatus
{
	ValidLicense,
	ValidTrial,
	Uninitialized,
	TrialExpired,
	LicenseKeyNotFound,
	Expired,
	WrongCompanyNetwork,
	WrongRevitVersion,
	AllNetworkLicensesAreInUse,
	SingleLicenseIsInUse,
	ComputerChanged,
	NoInternet,
	ConnectionFailed,
	Unknown,
	NetworkLicenseLost,
	SingleLicenseLost
}
