/*
 * Names sixteen license states: valid license or trial, uninitialized, and failures such as
 * expiry, missing key, wrong network or version, licenses in use or lost, changed computer, and
 * connection problems.
 */
namespace Fentetor.Lib.Components
{
    public enum LicenseStatus
    {
        ValidLicense, //  0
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
        SingleLicenseLost,
    }
}
