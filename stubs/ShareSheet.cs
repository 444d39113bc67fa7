// Stand-in for the device's share sheet: it checks that the picture is there and prints what it was handed.
using System;
using System.IO;

public static class ShareSheet {
	public static void Share(string _path, string _subject, string _title, string _message) {
		if (!File.Exists(_path)) {
			throw new FileNotFoundException("nothing to share", _path);
		}
		Console.WriteLine("share: " + _path + " | " + _subject + " | " + _title + " | " + _message);
	}
}
