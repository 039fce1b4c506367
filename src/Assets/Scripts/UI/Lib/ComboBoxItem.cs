/*
 * Holds the data for one combo box entry: an optional caption and sprite, a disabled flag that
 * defaults to false, and an OnSelect callback. The constructors cover combinations of these, and
 * any caption or image they omit stays null. The Caption, Image and IsDisabled setters store the
 * value and then raise the internal OnUpdate action, so code in the same assembly that subscribes
 * can refresh how it shows the entry.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboBoxItem
{
    [SerializeField]
    private string _caption;
    [SerializeField]
    private Sprite _image;
    [SerializeField]
    private bool _isDisabled = false;
    /// <summary>
    /// Constructors write the fields directly, so unlike the property setters they never invoke
    /// OnUpdate.
    /// </summary>
    public ComboBoxItem(string caption)
    {
        this._caption = caption;
    }
    public ComboBoxItem(Sprite image)
    {
        this._image = image;
    }
    public ComboBoxItem(string caption, bool disabled)
    {
        this._caption = caption;
        this._isDisabled = disabled;
    }
    public ComboBoxItem(Sprite image, bool disabled)
    {
        this._image = image;
        this._isDisabled = disabled;
    }
    public ComboBoxItem(string caption, Sprite image, bool disabled)
    {
        this._caption = caption;
        this._image = image;
        this._isDisabled = disabled;
    }
    public ComboBoxItem(string caption, Sprite image, bool disabled, Action onSelect)
    {
        this._caption = caption;
        this._image = image;
        this._isDisabled = disabled;
        this.OnSelect = onSelect;
    }
    public ComboBoxItem(string caption, Sprite image, Action onSelect)
    {
        this._caption = caption;
        this._image = image;
        this.OnSelect = onSelect;
    }
    public ComboBoxItem(string caption, Action onSelect)
    {
        this._caption = caption;
        this.OnSelect = onSelect;
    }
    public ComboBoxItem(Sprite image, Action onSelect)
    {
        this._image = image;
        this.OnSelect = onSelect;
    }
    public string Caption
    {
        get
        {
            return this._caption;
        }
        set
        {
            this._caption = value;
            if (this.OnUpdate != null)
                this.OnUpdate();
        }
    }
    public Sprite Image
    {
        get
        {
            return this._image;
        }
        set
        {
            this._image = value;
            if (this.OnUpdate != null)
                this.OnUpdate();
        }
    }
    public bool IsDisabled
    {
        get
        {
            return this._isDisabled;
        }
        set
        {
            this._isDisabled = value;
            if (this.OnUpdate != null)
                this.OnUpdate();
        }
    }
    public Action OnSelect;
    /// <summary>
    /// Internal, so only code in this assembly can hook in; it fires after each property change and
    /// is skipped while null.
    /// </summary>
    internal Action OnUpdate;
}
