/*
 * Keeps one shared instance that holds context groups by name; RegisterAnchor hands an anchor to
 * each group whose IsMatch accepts it, and UnregisterAnchor asks every group to drop it.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenraNo.ContextFx
{
    /// <summary>
    /// Holds the context groups by name and hands each anchor to the groups it belongs to.
    /// </summary>
    public class SiCContextManager
    {
        private static readonly SiCContextManager _instance = new SiCContextManager();

        private SiCContextManager()
        {
        }

        public static SiCContextManager Instance => _instance;

        public Dictionary<string, SiCContextGroupBase> Groups { get; } = new Dictionary<string, SiCContextGroupBase>();

        public void RegisterAnchor(SiIContextAnchor anchor)
        {
            // The matching groups are copied to a list first, so the loop does not fail if Groups
            // changes while a group registers the anchor.
            foreach (SiCContextGroupBase group in Groups.Values.Where(group => group.IsMatch(anchor)).ToList())
            {
                group.RegisterAnchor(anchor);
            }
        }

        public void UnregisterAnchor(SiIContextAnchor anchor)
        {
            foreach (SiCContextGroupBase group in Groups.Values.ToList())
            {
                group.UnregisterAnchor(anchor);
            }
        }
    }
}
