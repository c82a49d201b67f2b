/*
 * Holds one static list of CarLevelUpConfig entries, shared by all instances of this class.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Security;
public partial class CarLevelUpConfig_List
{  
    /// <summary>
    /// With no initializer, this stays null until assigned.
    /// </summary>
    public static List<CarLevelUpConfig> carlevelupconfig_list;
    public CarLevelUpConfig_List()
    {
    
    }
}
