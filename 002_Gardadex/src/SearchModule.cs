/*
 * Describes one web search provider by name, description, icon URL and a URL template holding the
 * {searchTerms} placeholder. The three Query methods all end in QueryEscaped, which puts
 * already-escaped terms into the template. FromOpenSearchXmlFile builds a module from an
 * OpenSearch description file and returns null if anything in the load fails.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using RssLibrary;
using System.Text;
using System.IO;

namespace Gardadex
{
	public class SearchModule
	{
		private string name;
		private string description;
		private string templateUrl;
		private string iconUrl;

		public const string kSearchTermsConstant = "{searchTerms}";

		public virtual string Name { get { return name; } set { name = value; } }
		public virtual string Description { get { return description; } set { description = value; } }
		public virtual string TemplateUrl { get { return templateUrl; } set { templateUrl = value; } }
		public virtual string IconUrl { get { return iconUrl; } set { iconUrl = value; } }
		/// <summary>
		/// IconCache is asked for the icon on every read, and assignments are ignored.
		/// </summary>
		public virtual Icon Icon { get { return IconCache.FromUrl( IconUrl ); } set { } }

		public SearchModule()
		{
		}

		public SearchModule( string name, string description,
							 string templateUrl, string iconUrl )
		{
			this.name = name;
			this.description = description;
			this.templateUrl = templateUrl;
			this.iconUrl = iconUrl;
		}

		public string Query( string[] searchTerms )
		{
			string escapedSearchTerms = "";
			foreach (string term in searchTerms)
			{
				// Example: {"a b", "c"} builds "a%20b+c+", and the trailing plus is cut off to
				// give "a%20b+c". An empty array reaches Remove(-1), which throws
				// ArgumentOutOfRangeException.
				escapedSearchTerms += Uri.EscapeDataString( term ) + "+";
			}

			return QueryEscaped( escapedSearchTerms.Remove( escapedSearchTerms.Length - 1 ) );
		}

		public string QueryUnescaped( string searchTerms )
		{
			// The whole string is escaped as one value, so spaces become %20 rather than the plus
			// signs Query puts between terms.
			string escapedSearchTerms = Uri.EscapeDataString( searchTerms );
			return QueryEscaped( escapedSearchTerms );
		}

		public string QueryEscaped( string searchTerms )
		{
			// Every occurrence of the placeholder is replaced.
			return templateUrl.Replace( kSearchTermsConstant, searchTerms );
		}

		public static SearchModule FromOpenSearchXmlFile( string filename )
		{
			try
			{
				XmlReader reader = RssDocument.GetXhtmlReader( Encoding.UTF8.GetString( File.ReadAllBytes( filename ) ) );
				XmlDocument xmlDocument = new XmlDocument();
				XmlNamespaceManager xnm = new XmlNamespaceManager( xmlDocument.NameTable );
				SearchModule module = new SearchModule();

				// The "os" prefix binds the OpenSearch 1.1 namespace so that the XPath queries
				// below match its elements.
				xnm.AddNamespace( "os", "http://a9.com/-/spec/opensearch/1.1/" );
				xmlDocument.Load( reader );

				XmlNode rootNode = xmlDocument.SelectSingleNode( "os:OpenSearchDescription", xnm );
				// An RSS result URL is preferred and Atom is the fallback; likewise LongName is
				// tried before ShortName.
				XmlNode urlNode = rootNode.SelectSingleNode( "os:Url[@type='application/rss+xml']", xnm ) ??
								  rootNode.SelectSingleNode( "os:Url[@type='application/atom+xml']", xnm );
				XmlNode nameNode = rootNode.SelectSingleNode( "os:LongName", xnm ) ??
								   rootNode.SelectSingleNode( "os:ShortName", xnm );
				XmlNode descriptionNode = rootNode.SelectSingleNode( "os:Description", xnm );
				XmlNode iconNode = rootNode.SelectSingleNode( "os:Image[@type='image/vnd.microsoft.icon']", xnm );

				// Each of these nodes is required: a missing one is null here, and the exception
				// it raises is caught below.
				module.Name = nameNode.InnerText;
				module.Description = descriptionNode.InnerText;
				module.TemplateUrl = urlNode.Attributes["template"].Value;
				module.IconUrl = iconNode.InnerText;

				return module;
			}
			catch ( Exception )
			{
				// Unreadable files, bad XML and missing elements all end up here as null.
				return null;
			}
		}
	}
}
