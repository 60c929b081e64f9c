/*
 * Registers the localized resource dictionaries the GUI needs for the product being run.
 * InitializeDefaultData picks a product-specific pair of GUI dictionaries and a product-specific
 * pair of system dictionaries. It interleaves them with the shared common GUI and system pairs
 * added by AddCommonResources and AddCommonSysResources. Every product branch registers in the
 * same order: product GUI pair, common GUI pair, product system pair, common system pair. Two
 * products get only the common pairs, and a value without a case throws before anything is
 * registered.
 */
using System;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// The SiCLanguageResourceLoader initializes all
    /// necessary resource dictionaries for the FenraNo GUI library.
    /// </summary>
    public static class SiCLanguageResourceLoader
    {
        #region Methods

        /// <summary>
        /// Added all sys dictionaries.
        /// </summary>
        public static void AddCommonSysResources()
        {
            // Both calls pass the same first argument, pairing the base system dictionary with its
            // Core counterpart; every product branch below calls this as its last step.
            SiCLanguageManager.AddResourceDictionary("SiCommonSysResources", "SiCommonSysResources");
            SiCLanguageManager.AddResourceDictionary("SiCommonSysResources", "SiCommonSysCoreResources");
        }

        /// <summary>
        /// Add all gui dictionaries.
        /// </summary>
        public static void AddCommonResources()
        {
            // Same pairing for the shared GUI dictionaries; each product branch calls this right
            // after its own GUI pair and before any system dictionary.
            SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonResources");
            SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonCoreResources");
        }

        /// <summary>
        /// Add all necessary resource languages
        /// </summary>
        /// <param name="product"><see cref="EProduct"/></param>
        public static void InitializeDefaultData(EProduct product)
        {
            // A new product needs its own case here, because any value without a case falls to the
            // default and throws instead of loading dictionaries.
            switch (product)
            {
                // With no product chosen the call throws NotImplementedException before any
                // dictionary is registered.
                case EProduct.NULL:
                    throw new NotImplementedException();
                case EProduct.CEREC:
                {
                    SiCLanguageManager.AddResourceDictionary("SiCerecResources", "SiCerecResources");
                    SiCLanguageManager.AddResourceDictionary("SiCerecResources", "SiCerecCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiCerecSysResources", "SiCerecSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiCerecSysResources", "SiCerecSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                case EProduct.FONA:
                {
                    SiCLanguageManager.AddResourceDictionary("SiFonaResources", "SiFonaResources");
                    SiCLanguageManager.AddResourceDictionary("SiFonaResources", "SiFonaCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiFonaSysResources", "SiFonaSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiFonaSysResources", "SiFonaSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                // Both inLab machine variants share one set of inLab dictionaries.
                case EProduct.INLAB_MC_X5:
                case EProduct.INLAB_MC_XL:
                {
                    SiCLanguageManager.AddResourceDictionary("SiInLabResources", "SiInLabResources");
                    SiCLanguageManager.AddResourceDictionary("SiInLabResources", "SiInLabCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiInLabSysResources", "SiInLabSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiInLabSysResources", "SiInLabSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                // All four CEREC Connect variants share the same CEREC Connect dictionaries.
                case EProduct.CEREC_CONNECT_MC_X5:
                case EProduct.CEREC_CONNECT_MC_XL:
                case EProduct.CEREC_CONNECT_MC_SW:
                case EProduct.CEREC_CONNECT_MCL_50:
                {
                    SiCLanguageManager.AddResourceDictionary("SiCerecConnectResources", "SiCerecConnectResources");
                    SiCLanguageManager.AddResourceDictionary("SiCerecConnectResources", "SiCerecConnectCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiCerecConnectSysResources", "SiCerecConnectSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiCerecConnectSysResources", "SiCerecConnectSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                // The inLab stack product has its own stack dictionaries, separate from those of
                // the two inLab cases above.
                case EProduct.INLAB_MC_X5_STACK:
                {
                    SiCLanguageManager.AddResourceDictionary("SiInLabStackResources", "SiInLabStackResources");
                    SiCLanguageManager.AddResourceDictionary("SiInLabStackResources", "SiInLabStackCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiInLabStackSysResources", "SiInLabStackSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiInLabStackSysResources", "SiInLabStackSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                case EProduct.CERECORTHO:
                {
                    SiCLanguageManager.AddResourceDictionary("SiCERECOrthoResources", "SiCERECOrthoResources");
                    SiCLanguageManager.AddResourceDictionary("SiCERECOrthoResources", "SiCERECOrthoCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiCERECOrthoSysResources", "SiCERECOrthoSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiCERECOrthoSysResources", "SiCERECOrthoSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                case EProduct.CERECPREMIUM_MC_XL:
                {
                    SiCLanguageManager.AddResourceDictionary("SiCERECPremiumResources", "SiCERECPremiumResources");
                    SiCLanguageManager.AddResourceDictionary("SiCERECPremiumResources", "SiCERECPremiumCoreResources");
                    AddCommonResources();
                    SiCLanguageManager.AddResourceDictionary("SiCERECPremiumSysResources",
                        "SiCERECPremiumSysResources");
                    SiCLanguageManager.AddResourceDictionary("SiCERECPremiumSysResources",
                        "SiCERECPremiumSysCoreResources");
                    AddCommonSysResources();
                    break;
                }
                // The CEREC Premium stack product likewise uses its own stack dictionaries rather
                // than those registered for CERECPREMIUM_MC_XL.
                case EProduct.CERECPREMIUM_MC_XL_Stack:
                    {
                        SiCLanguageManager.AddResourceDictionary("SiCERECPremiumStackResources",
                            "SiCERECPremiumStackResources");
                        SiCLanguageManager.AddResourceDictionary("SiCERECPremiumStackResources",
                            "SiCERECPremiumStackCoreResources");
                        AddCommonResources();
                        SiCLanguageManager.AddResourceDictionary("SiCERECPremiumStackSysResources",
                            "SiCERECPremiumStackSysResources");
                        SiCLanguageManager.AddResourceDictionary("SiCERECPremiumStackSysResources",
                            "SiCERECPremiumStackSysCoreResources");
                        AddCommonSysResources();
                        break;
                }
                // These two products get only the common GUI and system pairs, with no
                // product-specific dictionaries at all.
                case EProduct.KAVOKEY:
                case EProduct.MIKROMILL:
                {
                    AddCommonResources();
                    AddCommonSysResources();
                    break;
                }
                // Any EProduct value without a case above throws ArgumentOutOfRangeException
                // naming the product parameter.
                default:
                    throw new ArgumentOutOfRangeException("product");
            }
        }

        #endregion Methods
    }
}
