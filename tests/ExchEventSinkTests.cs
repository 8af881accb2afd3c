using System.IO;
using MyEventSink;
using Xunit;

public class ExchEventSinkTests
{
	const string Log = @"c:\temp\MyEventSink.log";

	// An item with a windows-1250 .txt attachment, a .jpg and one named shorter than three characters.
	static string Item()
	{
		string part = "--b\r\nContent-Disposition: attachment; filename={0}\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nko=E8ka\r\n";
		File.WriteAllText("item.eml", "From: jan@example.com\r\nDate: Sun, 13 Dec 2026 10:00:00 +0100\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n"
			+ string.Format(part, "note.txt") + string.Format(part, "pic.jpg") + string.Format(part, "tx") + "--b--");
		File.Delete(Log);
		File.Delete(@"c:\temp\note.txt");
		return Path.GetFullPath("item.eml");
	}

	[Fact]
	public void SavedItemIsLogged()
	{
		string url = Item();
		new ExchEventSink().OnSave(null, url, 1);
		Assert.Equal(url, File.ReadAllText(Log));
	}

	[Fact]
	public void ZeroFlagsLeaveItemUnprocessed()
	{
		new ExchEventSink().OnSave(null, Item(), 0);
		Assert.False(File.Exists(Log));
	}

	[Fact]
	public void MissingItemThrows()
	{
		Assert.Throws<FileNotFoundException>(() => new ExchEventSink().OnSave(null, "missing.eml", 1));
	}
}
