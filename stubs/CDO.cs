// Stand-in for CDO for Exchange: a store item's URL is the path of an .eml file, parsed by MimeKit.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace CDO
{
	public class Message
	{
		MimeMessage m;

		public Message DataSource { get { return this; } }
		public string From { get { return m.From.ToString(); } }
		public System.DateTime ReceivedTime { get { return m.Date.DateTime; } }
		// Indexed from 1, as in CDO.
		public Dictionary<int, IBodyPart> Attachments = new Dictionary<int, IBodyPart>();

		// A missing item throws (adFailIfNotExists).
		public void Open(string url, object conn, ADODB.ConnectModeEnum mode, ADODB.RecordCreateOptionsEnum create, ADODB.RecordOpenOptionsEnum options, string user, string password)
		{
			m = MimeMessage.Load(url);
			foreach (MimePart part in m.Attachments.OfType<MimePart>())
				Attachments.Add(Attachments.Count + 1, new BodyPart { part = part });
		}
	}

	public class MessageClass : Message
	{
	}

	public interface IBodyPart
	{
		string FileName { get; }
		string ContentMediaType { get; set; }
		string Charset { get; set; }
		ADODB.Stream GetDecodedContentStream();
	}

	public class BodyPart : IBodyPart
	{
		internal MimePart part;

		public string FileName { get { return part.FileName ?? ""; } }
		public string ContentMediaType { get; set; }
		public string Charset { get; set; }

		public ADODB.Stream GetDecodedContentStream()
		{
			MemoryStream decoded = new MemoryStream();
			part.Content.DecodeTo(decoded);
			return new ADODB.Stream { data = decoded.ToArray(), charset = Charset };
		}
	}
}
