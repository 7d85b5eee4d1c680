/*
 * Base for settings stored as named values under one registry key. A subclass registers each
 * setting with a getter, a setter and a default. LoadValues then reads them from the key, and
 * SaveValues writes them back. Registering runs the setter with the default at once, so
 * registration must come before LoadValues for stored values to win. Registry errors are
 * swallowed, leaving the current values as they are.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

internal abstract class RegistryBackedSettings
{
    private readonly List<IRegistryValue> _registryValues = new List<IRegistryValue>();

    internal RegistryBackedSettings(RegistryKey parent, string path)
    {
        _parent = parent;
        _path = path;
    }

    internal void RegisterValue<T>(string registryName,
        bool readOnly,
        Func<T> getter,
        Action<T> setter,
        T defaultValue)
    {
        _registryValues.Add(new RegistryValue<T>(registryName, readOnly, getter, setter, defaultValue));
    }

    internal void LoadValues()
    {
        SafeRegistryAction(OpenKey,
            (value, registryKey) => value.Load(registryKey));
    }

    internal void SaveValues()
    {
        SafeRegistryAction(CreateKey,
            (value, registryKey) => value.Save(registryKey));
    }

    /// <summary>
    /// Opens the key with the given function and applies the action to each registered value in
    /// registration order. A null key, as OpenSubKey returns for a missing key, skips all of them.
    /// An exception from any value stops the loop and is ignored, so later values are left
    /// untouched.
    /// </summary>
    private void SafeRegistryAction(Func<RegistryKey> registryKeyAction, Action<IRegistryValue, RegistryKey> action)
    {
        try
        {
            using (RegistryKey registryKey = registryKeyAction())
            {
                if (registryKey is not null)
                {
                    _registryValues.ForEach(s => action(s, registryKey));
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private RegistryKey OpenKey()
    {
        return _parent.OpenSubKey(_path);
    }

    private RegistryKey CreateKey()
    {
        return _parent.CreateSubKey(_path);
    }

    private readonly RegistryKey _parent;
    private readonly string _path;

    internal sealed class RegistryValue<T> : IRegistryValue
    {
        private static readonly Dictionary<Type, RegistryValueKind> s_registryValueKind = new Dictionary<Type, RegistryValueKind>
        {
            { typeof(int), RegistryValueKind.DWord },
            { typeof(int?), RegistryValueKind.DWord },
            { typeof(string), RegistryValueKind.String },
            { typeof(bool), RegistryValueKind.DWord },
            { typeof(bool?), RegistryValueKind.DWord }
        };

        internal RegistryValue(string registryValueName,
            bool readOnly,
            Func<T> getter,
            Action<T> setter,
            T defaultValue = default)
        {
            _registryValueName = registryValueName;
            _readOnly = readOnly;
            _getter = getter;
            _setter = setter;
            _setter(defaultValue);
        }

        public void Load(RegistryKey registryKey)
        {
            // A missing registry value gives null and keeps the current setting, normally the
            // registered default.
            object registryValue = registryKey.GetValue(_registryValueName);
            if (registryValue != null)
            {
                // For int? or bool?, the conversion targets int or bool, because
                // Convert.ChangeType cannot convert to a Nullable type. The boxed result then
                // casts to T.
                Type underlyingNullableType = Nullable.GetUnderlyingType(typeof(T));

                _setter((T)Convert.ChangeType(registryValue,
                    underlyingNullableType ?? typeof(T),
                    CultureInfo.InvariantCulture));
            }
        }

        public void Save(RegistryKey registryKey)
        {
            if (_readOnly)
            {
                return;
            }

            T value = _getter();

            // A null value, such as a null string or an empty nullable, deletes the registry value
            // instead. The false argument means no error if it is already absent.
            if (value != null)
            {
                registryKey.SetValue(_registryValueName, value, GetRegistryValueKind());
            }
            else
            {
                registryKey.DeleteValue(_registryValueName, false);
            }
        }

        private static RegistryValueKind GetRegistryValueKind()
        {
            // Throws KeyNotFoundException for a T not in the table; this is only reached when
            // saving a non-null value.
            return s_registryValueKind[typeof(T)];
        }

        private readonly string _registryValueName;
        private readonly bool _readOnly;
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;
    }

    internal interface IRegistryValue
    {
        void Save(RegistryKey registryKey);
        void Load(RegistryKey registryKey);
    }
}
