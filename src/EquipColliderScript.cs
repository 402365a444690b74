/*
 * Logs a message when the collider is clicked and its linked equipment is a house.
 */
using UnityEngine;

public class EquipColliderScript : MonoBehaviour
{
    public EquipItemScript equip;
    private void OnMouseUpAsButton()
    {
        if(equip.equipType == EquipType.House)
        {
            Debug.Log("点击了房子");
            
        }

    }
}
