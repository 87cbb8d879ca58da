/*
 * Sixteen license states; ValidLicense is value zero, so an unset field of this type reads as
 * ValidLicense, not Uninitialized.
 */
namespace Fentetor.Lib.Components
{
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
}
