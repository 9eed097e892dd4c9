/*
 * Panel holding the text that the top UI fills with the total heal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTotalHeal : CMold
{
    public Text mpTotalText;
    
}
