// Stand-in for ADO (ADODB): the enums Open takes and a Stream of decoded bytes.
using System.Text;

namespace ADODB
{
	public enum ConnectModeEnum
	{
		adModeRead
	}

	public enum RecordCreateOptionsEnum
	{
		adFailIfNotExists
	}

	public enum RecordOpenOptionsEnum
	{
		adOpenSource
	}

	public class Stream
	{
		internal byte[] data;
		internal string charset;

		// -1, the only count used, reads all.
		public string ReadText(int count)
		{
			return Encoding.GetEncoding(charset).GetString(data);
		}
	}
}
