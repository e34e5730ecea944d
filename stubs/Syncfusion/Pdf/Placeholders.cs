// Stands in for Syncfusion.Pdf.Parsing, which the app names only in a `using`.
namespace Syncfusion.Pdf.Parsing
{
    internal static class ParsingNamespace
    {
    }
}
