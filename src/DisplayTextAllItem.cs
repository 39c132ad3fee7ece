/*
 * Keeps a static handle to the first instance that starts. DisplayTextItem writes the saved stock
 * of item1..item6 into text slots 0..5 of lis_TextItem, so the list needs at least six entries.
 */
using UnityEngine;
using System.Collections.Generic;
public class DisplayTextAllItem : MonoBehaviour
{
    public static DisplayTextAllItem instan;
    public List<TextMesh> lis_TextItem = new List<TextMesh>();
    // Use this for initialization
    void Start()
    {
        // Later instances leave the handle unchanged.
        if (instan == null)
        {
            instan = this;
        }
    }
    public void DisplayTextItem()
    {
        lis_TextItem[0].text = string.Empty + SaveItem.GetNumberItem(NameItem.item1);
        lis_TextItem[1].text = string.Empty + SaveItem.GetNumberItem(NameItem.item2);
        lis_TextItem[2].text = string.Empty + SaveItem.GetNumberItem(NameItem.item3);
        lis_TextItem[3].text = string.Empty + SaveItem.GetNumberItem(NameItem.item4);
        lis_TextItem[4].text = string.Empty + SaveItem.GetNumberItem(NameItem.item5);
        lis_TextItem[5].text = string.Empty + SaveItem.GetNumberItem(NameItem.item6);
    }
}
