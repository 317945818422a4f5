using System.IO;

public static class WriteTempFileUtils
{
	public static string ExtractDirectory(string path)
	{
		return Path.GetDirectoryName(path);
	}

	public static void CreateDirectory(string folder)
	{
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
	}
}
