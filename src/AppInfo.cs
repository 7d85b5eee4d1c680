/*
 * Holds application naming values in static fields and derives backslash-separated key paths and
 * local data paths from them. The company and product names start out null and must be set before
 * any path method runs. That includes the first use of AppDatabase, whose static constructor asks
 * for a data file path.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

internal static class AppInfo
{
	static string companyName;
	static string productName;
	static string releaseChannel;
	static string buildLabel;

	internal static string GetCompanyName()
	{
		return companyName;
	}

	internal static void SetCompanyName(string value)
	{
		companyName = value;
	}

	internal static string GetProductName()
	{
		return productName;
	}

	internal static void SetProductName(string value)
	{
		productName = value;
	}

	internal static string GetReleaseChannel()
	{
		return releaseChannel;
	}

	internal static void SetReleaseChannel(string value)
	{
		releaseChannel = value;
	}

	internal static string GetBuildLabel()
	{
		return buildLabel;
	}

	internal static void SetBuildLabel(string value)
	{
		buildLabel = value;
	}

	internal static string FormatProductKeyPath()
	{
		// With company A and product B this gives \A\B; the _Original, _Temp and File variants
		// below only append a suffix to the product name.
		return string.Format(CultureInfo.InvariantCulture, "\\{0}\\{1}", GetCompanyName(), GetProductName());
	}

	internal static string FormatOriginalProductKeyPath()
	{
		return string.Format(CultureInfo.InvariantCulture, "\\{0}\\{1}_Original", GetCompanyName(), GetProductName());
	}

	internal static string FormatTempProductKeyPath()
	{
		return string.Format(CultureInfo.InvariantCulture, "\\{0}\\{1}_Temp", GetCompanyName(), GetProductName());
	}

	internal static string FormatSettingsKeyPath()
	{
		return string.Format(CultureInfo.InvariantCulture, "\\{0}\\{1}File", GetCompanyName(), GetProductName());
	}

	internal static string GetLocalDataFolder()
	{
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetCompanyName(), GetProductName());
	}

	internal static string GetDataFilePath(string fileName, bool createFolder)
	{
		// Only the file's folder is created, not the file. DirectoryInfo.Create also creates
		// missing parents, so the whole LocalApplicationData\company\product chain appears on
		// first use.
		string path = Path.Combine(GetLocalDataFolder(), fileName);
		if (createFolder)
		{
			FileInfo file = new FileInfo(path);
			DirectoryInfo folder = file.Directory;
			if (!folder.Exists)
			{
				folder.Create();
			}
		}

		return path;
	}

	internal static string GetFileVersion()
	{
		// Disposes the Process object after reading the file version of the running executable's
		// main module.
		using (Process process = Process.GetCurrentProcess())
		{
			return process.MainModule.FileVersionInfo.FileVersion;
		}
	}
}
