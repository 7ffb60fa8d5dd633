using System.Runtime.CompilerServices;

// The example host shows the target tree, which is internal to this library.
[assembly: InternalsVisibleTo("ManagerExample")]
