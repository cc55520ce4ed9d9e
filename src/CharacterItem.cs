/*
 * One slot in the character collection. Start reads the saved status to decide whether the slot is
 * unlocked, and only unlocked slots show their model, background and selection state. Clicking an
 * unlocked slot deselects every unlocked slot through CollectionController, then stores this Id as
 * the selected character and saves status 2.
 */
using UnityEngine;

public class CharacterItem : ButtonAssistant
{
    public int Id = 0;
    public GameObject characte3d;
    public GameObject iconSelect;
    public GameObject iconNew;
    public GameObject _top;

    private bool _selected;
    private bool _unlocked;
    public bool Unlocked
    {
        get
        {
            return _unlocked;
        }
    }
    
    private UISprite _sprite;

    // Use this for initialization
    private void Start()
    {
        _sprite = GetComponent<UISprite>();
        _unlocked = UserData.GetCharacterStatus(Id) > 0;

        // Id 1 is unlocked regardless of its saved status.
        if(Id == 1)
        {
            _unlocked = true;
        }

        if (!_unlocked)
        {
            // A locked slot keeps its default look, with _top shown and the model hidden.
            return;
        }

        _top.SetActive(false);
        characte3d.SetActive(true);

        _selected = UserData.SelectedCharacter == Id;
        _sprite.spriteName = "skin_bg_off";
        UpdateButtonSprite();

        if (_selected)
        {
            Select();
        }

        // Status 1 shows the new icon. This check runs after Select, so a selected slot with
        // status 1 still shows the icon.
        if (UserData.GetCharacterStatus(Id) == 1)
        {
            iconNew.SetActive(true);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        // A locked slot keeps its character locked and unselected.
        if (!_unlocked)
        {
            return;
        }

        SingletonMonoBehaviour<CollectionController>.Instance.DeselectAll();
        _selected = true;

        UserData.SelectedCharacter = Id;
        // Status 2 records that the character has been seen, so the new icon stays off on later
        // loads.
        UserData.SetCharacterStatus(Id, 2);

        Select();
    }

    public void Select()
    {
        iconSelect.SetActive(true);
        iconNew.SetActive(false);
        _sprite.spriteName = "skin_bg_on";
        UpdateButtonSprite();
    }

    public void Deselect()
    {
        _selected = false;
        iconSelect.SetActive(false);
        _sprite.spriteName = "skin_bg_off";
        UpdateButtonSprite();
    }
}
