/*
 * Holds the assembly version string as a compile-time constant.
 */
#region AssemblyInfo

internal static class AssemblyConstants
{
    public const string Version = "1.2.2024.10150";
}

#endregion AssemblyInfo
