using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the items picked up in the scene; MainGame sends each touched item to the
/// InventoryContainer object that carries this component.
/// </summary>
public class Inventory : MonoBehaviour
{
    public List<ITEMS> Items = new List<ITEMS>();

    void AddItemToInventory(ITEMS item)
    {
        Items.Add(item);
    }
}
