using System.Diagnostics.CodeAnalysis;

#region AssemblyInfo

[assembly: SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]

#endregion AssemblyInfo
