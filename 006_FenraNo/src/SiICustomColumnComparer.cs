namespace FenraNo
{
    /// <summary>
    /// A comparer that sorts a list by one column.
    /// </summary>
    public interface SiICustomColumnComparer
    {
        /// <summary>
        /// The path of the column's value in a row.
        /// </summary>
        string SortMemberPath { get; set; }
    }
}
