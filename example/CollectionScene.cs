using UnityEngine;
using static SceneKit;

/// <summary>
/// The Collection scene (build index 1): the 24 character items in a grid of 4 and the back button.
/// </summary>
public static class CollectionScene
{
    public static void Build()
    {
        GameObject panel = Obj("CollectionPanel");
        CollectionController controller = panel.AddComponent<CollectionController>();
        controller._itemList = new CharacterItem[24];
        for (int i = 0; i < 24; i++)
        {
            controller._itemList[i] = Item(i + 1, panel.transform, new Vector3(-240 + 160 * (i % 4), 420 - 160 * (i / 4), 0));
        }
        Button<CollectionBackButtonAssistant>("BackButton", panel.transform, "btn_back").transform.localPosition = new Vector3(-240, -520, 0);
    }

    /// <summary>One slot: its button, the model shown when unlocked, the select and new icons, the cover of a locked slot.</summary>
    private static CharacterItem Item(int id, Transform parent, Vector3 position)
    {
        string name = "Character" + id;
        CharacterItem item = Button<CharacterItem>(name + "Button", parent, "skin_bg_off");
        Transform slot = item.transform;
        slot.localPosition = position;
        item.Id = id;
        item.characte3d = Mesh(name + "Model", slot, new Vector3(0, 0, -50), new Vector3(60, 60, 60), Material(new Color(id / 24f, 0.6f, 1 - id / 24f)));
        item.characte3d.SetActive(false);
        item.iconSelect = Sprite(name + "SelectIcon", slot, new Vector3(50, 50, 0), "skin_select", false);
        item.iconNew = Sprite(name + "NewIcon", slot, new Vector3(-50, 50, 0), "skin_new", false);
        item._top = Sprite(name + "Cover", slot, "skin_lock");
        return item;
    }
}
