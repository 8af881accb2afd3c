using System;
using System.Runtime.InteropServices;
using System.EnterpriseServices;
using ADODB;
using CDO;
using System.IO;
using System.Text;

namespace MyEventSink
{
	[Guid("16369924-5F32-4E26-AE89-8308B5C162E2")]
	public class ExchEventSink : ServicedComponent, IExStoreAsyncEvents
	{
		public string ClassID = "F92EFC3A-FDD8-4225-B005-13FD3D5D54D1";
		public string InterfaceId = "704A413F-F8FE-476B-9206-69AB6300D752";
		public string EventsId = "DCC71BD5-6627-4FBF-BB5A-DB8FEA1EB177";

		public ExchEventSink()
		{
		}

		public void OnSave(IExStoreEventInfo pEventInfo, string bstrURLItem, int lFlags)
		{
			try 
			{
				// Any nonzero flag value counts as true and the item is processed; zero skips it.
				if(Convert.ToBoolean(lFlags))
				{
					Process_mail(bstrURLItem);
				}
			} catch(Exception e) 
			{
				throw e;
			}
		}

		public void OnDelete(IExStoreEventInfo pEventInfo, string bstrURLItem, int lFlags)
		{
		}

		private void Process_mail(string bstrURLItem)
		{

			CDO.Message msg = new CDO.MessageClass();
			IBodyPart bp;

			try 
			{
				
				// The item is opened read-only and fails if it does not exist; that error reaches
				// OnSave's handler.
				msg.DataSource.Open(bstrURLItem, null, ConnectModeEnum.adModeRead, RecordCreateOptionsEnum.adFailIfNotExists, RecordOpenOptionsEnum.adOpenSource, "", "");

				int attachCount;
				int i; 

				// Used to skip jpg, gif, bmp, etc
				string sFileNameExt;			
				string sFileName;

				// For use in the attachment header
				string sFrom;
				string sDate;

				// Log the item URL for debugging.
				FileStream emlFS = new System.IO.FileStream(@"c:\temp\MyEventSink.log", FileMode.Append);

				// Write the the file 
				byte[] arEml = Encoding.ASCII.GetBytes(bstrURLItem);
				// ASCII yields one byte per character, so the string length equals the byte count.
				emlFS.Write(arEml, 0, bstrURLItem.Length);
				emlFS.Close();

				sFrom = msg.From;
				DateTime d = msg.ReceivedTime;
				sDate = d.ToString();
				
				// Go through the attachments
				attachCount = msg.Attachments.Count;				
				// The CDO attachment collection is indexed from 1, so the loop runs 1 to Count
				// inclusive; with no attachments it does not run.
				for (i = 1; i <= attachCount; i++) 
				{

					// Sniff the filename to find the extention
					sFileName = msg.Attachments[i].FileName;

					// Extract extention
					sFileNameExt = sFileName.Length >= 3 ? sFileName.Substring(sFileName.Length - 3, 3).ToUpper() : "";

					// Only process txt bodyparts
					if (sFileNameExt == "TXT") 
					{
						// Get the bodypart
						bp = msg.Attachments[i];
						
						// Set the MIMEtype
						bp.ContentMediaType = "text/plain";
						// Content type and charset are set before the decoded stream is taken, so
						// the stream is read as text in this charset.
						bp.Charset = "windows-1250";
						ADODB.Stream stm = bp.GetDecodedContentStream();

						Process_attachment(stm, sFileName, sFrom, sDate);

						// For garbage collector
						bp = null;
					}
				}
			} catch(Exception e) 
			{
				throw e;
			}

		}

		private void Process_attachment(ADODB.Stream stm, string fName, string strFrom, string strDate)
		{
			// Keep the text behind the attachment header
			File.WriteAllText(@"c:\temp\" + fName, "From: " + strFrom + "\r\nDate: " + strDate + "\r\n\r\n" + stm.ReadText(-1));
		}






	}


}
