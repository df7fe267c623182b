namespace GoldenEye.Model.Interface
{
    /// <summary>
    /// This class contains readable ids property, in the designed to reflect the properties
    /// of nodes in UI tree. Up on changing the format on the UI tree level, this class is able
    /// to reflect the changes in the properties. Properties defined below are read-only, so that
    /// modification could be don only on actual calculated where this class is being used.
    /// </summary>
    public interface IReadableId
    {
        /// <summary>
        /// Read-only, so the identifier can change only where it is calculated, and a change of ID
        /// format on the tree shows up here without outside writes.
        /// </summary>
        string ReadableId { get; }

        /// <summary>
        /// Strings can be appended as index
        /// </summary>
        /// <param name="index">Index for appending with string</param>
        /// <returns>String format </returns>
        string AppendIndexInDuplicateLabelFormat(int index);

        /// <summary>
        /// This is to append the index on strings and return for tree node format
        /// </summary>
        /// <param name="index">Inex to append</param>
        /// <returns>Index string fromat</returns>
        string AppendIndex(int index);
    }

}
