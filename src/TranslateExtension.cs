/*
 * A XAML markup extension that looks up Text as a key in the Lines.Strings.AppResources resources
 * of its own assembly, for the culture in ci.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lines
{
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		readonly CultureInfo ci;
		const string ResourceId = "Lines.Strings.AppResources";

		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null)
			{
				return "";
			}
			ResourceManager resmgr = new ResourceManager
				(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);

			string translation = resmgr.GetString(Text, ci);

			// A key with no entry falls back to the key text itself, and null Text yields an empty
			// string.
			if (translation == null)
			{
				translation = Text;
			}
			return translation;
		}
	}
}
