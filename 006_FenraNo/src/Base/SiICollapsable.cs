/*
 * Declares an interface with no members, so implementing it adds nothing to a type.
 */
namespace FenraNo.Base
{
    public interface SiICollapsable
    {
    }
}
