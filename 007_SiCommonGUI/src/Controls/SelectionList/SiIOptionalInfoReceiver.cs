 /*
  * Internal interface receiving optional parameters as a string-to-string dictionary in one call.
  */
 namespace SiCommonGUI.Controls.SelectionList;

using System.Collections.Generic;
internal interface SiIOptionalInfoReceiver
{
    void UpdateOptionalParameters(Dictionary<string, string> parameters);

}
