// Stands in for the survey library's Evvovik.Survey.Data.Model.Common.Constants namespace. The program imports it and calls nothing from it; the NamespaceDoc only makes the namespace exist.
namespace Evvovik.Survey.Data.Model.Common.Constants
{
    internal static class NamespaceDoc
    {
    }
}
