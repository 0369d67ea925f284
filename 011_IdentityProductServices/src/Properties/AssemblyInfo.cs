using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Identity.Product.Services.Tests")]
