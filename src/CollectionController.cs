/*
 * Holds the collection's character slots. DeselectAll clears the selection on each unlocked slot
 * and leaves locked slots untouched.
 */
using UnityEngine;

public class CollectionController : SingletonMonoBehaviour<CollectionController>
{
    public CharacterItem[] _itemList;

    public void DeselectAll()
    {
        foreach (CharacterItem item in _itemList)
        {
            if (item.Unlocked)
            {
                item.Deselect();
            }
        }
    }
}
