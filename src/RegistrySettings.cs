/*
 * Holds two per-user settings, FolderName and MaxRows, under HKEY_CURRENT_USER\Software plus the
 * path from AppInfo.FormatSettingsKeyPath(). Construction registers both with defaults of an empty
 * string and 0. It reads the registry only when init is true; otherwise callers use LoadValues and
 * SaveValues themselves.
 */
using Microsoft.Win32;

internal sealed class RegistrySettings : RegistryBackedSettings
{
    private string _folderName;
    private int _maxRows;

    internal RegistrySettings(bool init = false) : base(Registry.CurrentUser, "Software" + AppInfo.FormatSettingsKeyPath())
    {
        RegisterValue<string>("FolderName",
            false,
            Getter_FolderName,
            s => SetFolderName(s),
            string.Empty);
        RegisterValue<int>("MaxRows",
            false,
            Getter_MaxRows,
            Setter_MaxRows,
            0);

        if (init)
        {
            LoadValues();
        }
    }

    internal string GetFolderName()
    {
        return _folderName;
    }

    internal void SetFolderName(string value)
    {
        _folderName = value;
    }

    internal int GetMaxRows()
    {
        return _maxRows;
    }

    internal void SetMaxRows(int value)
    {
        _maxRows = value;
    }

    public override bool Equals(object obj)
    {
        return obj is not null &&
               GetType() == obj.GetType() &&
               IsSameAs((RegistrySettings)obj);
    }

    /// <summary>
    /// Instances match when MaxRows and FolderName are equal; string == compares the text, not the
    /// references.
    /// </summary>
    public bool IsSameAs(RegistrySettings other)
    {
        return !(other is null) &&
            (this == other ||
                (GetMaxRows() == other.GetMaxRows() &&
                 GetFolderName() == other.GetFolderName()));
    }

    public override int GetHashCode()
    {
        // Combines the same two fields that IsSameAs compares, so matching settings give the same
        // hash.
        return GetMaxRows() ^
            GetFolderName().GetHashCode();
    }

    private string Getter_FolderName()
    {
        return GetFolderName();
    }

    private int Getter_MaxRows()
    {
        return GetMaxRows();
    }

    private void Setter_MaxRows(int value)
    {
        SetMaxRows(value);
    }
}
