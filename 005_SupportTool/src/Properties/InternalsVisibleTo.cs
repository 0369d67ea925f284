using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SupportTool.Tests")]
