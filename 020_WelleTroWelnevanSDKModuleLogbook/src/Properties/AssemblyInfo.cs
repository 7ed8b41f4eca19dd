using System.Runtime.CompilerServices;

// The SDK module wrappers are built once, here; the diagnosis and observe modules set their internal JobManager too.
[assembly: InternalsVisibleTo("WelleTro.Welnevan.SDKModule.DiagnosisModule")]
[assembly: InternalsVisibleTo("WelleTro.Welnevan.SDKModule.ObserveModule")]
