namespace FenraNo.SelectionList
{
    public static class SiCSelectionListItemExtensions
    {
        /// <summary>
        /// Lets the holder of an item model hand it an info, as the selection list does.
        /// </summary>
        public static void Update(this SiISelectionListItem item, object data)
        {
            item.Update(data);
        }
    }
}
