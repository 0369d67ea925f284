/*
 * Configures XML documents and readers so that external entities are not resolved: the resolver is
 * cleared and DTDs are ignored.
 */
using System.IO;
using System.Xml;

namespace SnagitCommonDotNet.Utilities
{
	public static class PreventXXEUtils
	{
		public static void PreventXXE(this XmlDocument doc)
		{
			doc.XmlResolver = null;
		}

		public static XmlReaderSettings CreatePreventXXEXmlReaderSettings()
		{
			return new XmlReaderSettings
			{
				DtdProcessing = DtdProcessing.Ignore,
				XmlResolver = null
			};
		}

		public static XmlReader CreatePreventXXEXmlReaderFromStringReader(StringReader stringReader)
		{
			return XmlReader.Create(stringReader, CreatePreventXXEXmlReaderSettings());
		}

		public static XmlReader CreatePreventXXEXmlReaderFromStream(Stream stream)
		{
			return XmlReader.Create(stream, CreatePreventXXEXmlReaderSettings());
		}
	}
}
