/*
 * Runs the sink's save handler on an .eml item that Item writes, after deleting the log and any
 * copied note.txt so each test starts clean. The tests check that flags 1 logs the item URL, flags
 * 0 logs nothing, a missing item throws, and only the .txt attachment is copied out behind a From
 * and Date header.
 */
using System;
using System.IO;
using MyEventSink;
using Xunit;

public class ExchEventSinkTests
{
	const string Log = @"c:\temp\MyEventSink.log";

	// Attachments: a .jpg, one named under three characters, a windows-1250 .txt.
	static string Item()
	{
		string part = "--b\r\nContent-Disposition: attachment; filename={0}\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nko=E8ka\r\n";
		File.WriteAllText("item.eml", "From: jan@example.com\r\nDate: Sun, 13 Dec 2026 10:00:00 +0100\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n"
			+ string.Format(part, "pic.jpg") + string.Format(part, "tx") + string.Format(part, "note.txt") + "--b--");
		File.Delete(Log);
		File.Delete(@"c:\temp\note.txt");
		return Path.GetFullPath("item.eml");
	}

	[Fact]
	public void SavedItemIsLogged()
	{
		string url = Item();
		new ExchEventSink().OnSave(null, url, 1);
		new ExchEventSink().OnSave(null, "item.eml", 1);
		// The two saves leave their URLs in the log joined with no separator: first the full path,
		// then the relative name.
		Assert.Equal(url + "item.eml", File.ReadAllText(Log));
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

	[Fact]
	public void TxtAttachmentIsKeptBehindHeader()
	{
		new ExchEventSink().OnSave(null, Item(), 1);
		// The expected date is the culture-dependent default text of a DateTime.
		Assert.Equal("From: jan@example.com\r\nDate: " + new DateTime(2026, 12, 13, 10, 0, 0) + "\r\n\r\nko\u010Dka", File.ReadAllText(@"c:\temp\note.txt"));
		Assert.False(File.Exists(@"c:\temp\pic.jpg") || File.Exists(@"c:\temp\tx"));
	}
}
