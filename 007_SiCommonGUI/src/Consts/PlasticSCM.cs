/*
 * Exposes fixed source-control build identifiers, a changeset number and a branch path, as strings
 * through two static getters.
 */
namespace SiCommonGUI.Consts
{
    public static class PlasticSCM
    {
        private static string changeset = "258712";
        private static string branch = "/main/Deploy - CEREC 5.2 Release/Deploy - CEREC 5.2.2 RC 1/Deploy - CEREC 5.2.2 Final";

        public static string GetBranch()
        {
            return branch;
        }

        public static string GetChangeset()
        {
            return changeset;
        }
    }
}
