namespace App.Registrations
{
    /// <summary>The key of a registration, compared by reference.</summary>
    internal class RegistrationKey { }

    /// <summary>What a registration hands its key to.</summary>
    internal class RegistrationHandler { }
}
