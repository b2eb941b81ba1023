/*
 * Contracts giving records an integer Code and, for child records, a parent ForeignId.
 */
namespace Talmelix.MedDra.Tools
{
    public interface IMedDra
    {
        public int Code { get; set; }
    }

    public interface IMeddraHasParent
    {
        public int ForeignId { get; set; }
    }

}
