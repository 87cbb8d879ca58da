namespace Fentetor.Lib.Components
{
    /// <summary>
    /// Members carry explicit contiguous values 0 to 15, so an integer cast maps by number, and an
    /// out-of-range integer casts without error to an unnamed value.
    /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Being zero, this is the default of any unassigned LicenseStatus field, rather than
        /// Uninitialized.
        /// </summary>
        ValidLicense = 0,
        ValidTrial = 1,
        Uninitialized = 2,
        TrialExpired = 3,
        LicenseKeyNotFound = 4,
        Expired = 5,
        WrongCompanyNetwork = 6,
        WrongRevitVersion = 7,
        AllNetworkLicensesAreInUse = 8,
        SingleLicenseIsInUse = 9,
        ComputerChanged = 10,
        NoInternet = 11,
        ConnectionFailed = 12,
        Unknown = 13,
        NetworkLicenseLost = 14,
        SingleLicenseLost = 15
    }
}
