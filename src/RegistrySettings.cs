using Microsoft.Win32;

internal sealed class RegistrySettings : RegistryBackedSettings
{
    private string _title;
    private int _level;

    internal RegistrySettings(bool init = false) : base(Registry.CurrentUser, "Software" + AppInfo.FormatIdentifierFour())
    {
        RegisterValue<string>("FolderName",
            false,
            Getter_Title,
            s => SetTitle(s),
            string.Empty);
        RegisterValue<int>("MaxRows",
            false,
            Getter_Level,
            Setter_Level,
            0);

        if (init)
        {
            LoadValues();
        }
    }

    internal string GetTitle()
    {
        return _title;
    }

    internal void SetTitle(string value)
    {
        _title = value;
    }

    internal int GetLevel()
    {
        return _level;
    }

    internal void SetLevel(int value)
    {
        _level = value;
    }

    public override bool Equals(object obj)
    {
        return obj is not null &&
               GetType() == obj.GetType() &&
               IsSameAs((RegistrySettings)obj);
    }

    public bool IsSameAs(RegistrySettings other)
    {
        return !(other is null) &&
            ((object)this == other ||
                (GetLevel() == other.GetLevel() &&
                 GetTitle() == other.GetTitle()));
    }

    public override int GetHashCode()
    {
        return GetLevel() ^
            GetTitle().GetHashCode();
    }

    private string Getter_Title()
    {
        return GetTitle();
    }

    private int Getter_Level()
    {
        return GetLevel();
    }

    private void Setter_Level(int value)
    {
        SetLevel(value);
    }
}
