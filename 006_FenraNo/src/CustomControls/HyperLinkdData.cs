/*
 * Holds one hyperlink entry: an index, an address, a label, a SiCHyperlink reference and a flag
 * for whether a label is used. The shorter constructors chain into the five-argument one and fill
 * in the missing values.
 */
using System;

namespace FenraNo.CustomControls
{
    internal class HyperLinkdData
    {
        public int HyperLinkIndex { get; set; }
        public string Address { get; set; }
        public SiCHyperlink HyperLink { get; set; }
        public String Label { get; set; }
        public bool IsWithLabel { get; set; }

        public HyperLinkdData()
        {
        }

        /// <summary>
        /// Chains with an empty label, which the four-argument constructor then pairs with
        /// IsWithLabel set to true.
        /// </summary>
        public HyperLinkdData(int hyperLinkIndex, string address, SiCHyperlink hyperLink) : this(hyperLinkIndex, "",
            address, hyperLink)
        {
        }

        public HyperLinkdData(int hyperLinkIndex, String label, string address, SiCHyperlink hyperLink) : this(
            hyperLinkIndex, label, address, hyperLink, true)
        {
        }

        public HyperLinkdData(int hyperLinkIndex, String label, string address, SiCHyperlink hyperLink, bool isWithLabel)
        {
            HyperLinkIndex = hyperLinkIndex;
            Label = label;
            Address = address;
            HyperLink = hyperLink;
            IsWithLabel = isWithLabel;
        }
    }
}
