/*
 * Three plain enums with no logic give the outcome of borrowing a seat, the state of a licence,
 * and the result of a licence operation; members are numbered from zero in declaration order.
 */
namespace LicManager.Data.Enums
{
    public enum BorrowResult
    {
        Activated,
        NoSeatsAvailable,
        Failed
    }

    /// <summary>
    /// The aliases at the end reuse existing numbers, so they add no new states, and ToString on
    /// such a value may print either name.
    /// </summary>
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
        SingleLicenseLost,

        // The names part 006's licence gate reads: a valid licence, a valid trial, and no answer
        // from the licence server.
        Active = ValidLicense,
        ActiveTrial = ValidTrial,
        ServerUnavailable = ConnectionFailed
    }

    /// <summary>
    /// Many of the first ten members resemble LicenseStatus failures, but their numbers differ
    /// (NoInternet is 0 here and 11 there), so a plain cast between the two enums gives the wrong
    /// member.
    /// </summary>
    public enum LicenseOperationResult
    {
        NoInternet,
        ConnectionFailed,
        LicenseKeyNotFound,
        WrongRevitVersion,
        LicenseExpired,
        TrialExpired,
        SingleLicenseInUse,
        ComputerChanged,
        AllNetworkLicensesInUse,
        WrongCompanyNetwork,

        Activated,
        ReturnedSuccessfully,
        ReturnFailed,
        InvalidLicenseKey,
        ServerError,
        NetworkLicenseCannotBeTransferred,
        TransferredSuccessfully
    }
}
