/*
 * Turns a string holding HTML anchor tags into a FormattedString for a Label. Plain text between
 * anchors becomes ordinary spans, and each anchor becomes a blue underlined span whose tap opens
 * its link. ProcessString splits the text at each anchor, CreateLink pulls the quoted value out of
 * the tag, and CreateSpan attaches the shared launch command when a link was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LorleVo.Converters
{
    public class HtmlAnchorLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var formattedString = new FormattedString();
            var stringSections = ProcessString((string)value);
            // ProcessString returns an empty list only for null input; any other string yields at
            // least the trailing section, so the else branch adds one span with null text.
            if (stringSections != null && stringSections.Any())
            {
                foreach (var section in ProcessString((string)value))
                {
                    formattedString.Spans.Add(CreateSpan(section));
                }
            }
            else
            {
                formattedString.Spans.Add(new Span() { Text = value as string });
            }

            return formattedString;
        }

        private Span CreateSpan(StringSection section)
        {
            var span = new Span { Text = section.Text };

            if (!string.IsNullOrEmpty(section.Link))
            {
                span.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = _navigationCommand,
                    CommandParameter = section.Link
                });
                span.TextColor = Color.Blue;
                span.TextDecorations = TextDecorations.Underline;
            }
            return span;
        }

        public IList<StringSection> ProcessString(string rawText)
        {
            if (rawText == null)
            {
                return new List<StringSection>();
            }

            var options = System.Text.RegularExpressions.RegexOptions.Singleline;
            // The lazy patterns with Singleline match each anchor separately, even when it spans
            // line breaks.
            var m = Regex.Matches(rawText, "(<a.*?>.*?</a>)", options);

            var stringSections = new List<StringSection>();
            int lastIndex = 0;

            foreach (Match item in m)
            {
                // Adds the text before this anchor, which is empty when the anchor starts the
                // string or follows another; e.g. "Go <a href='x'>here</a> now" yields "Go ", then
                // "here" linked to x, then " now".
                stringSections.Add(new StringSection() { Text = rawText.Substring(lastIndex, item.Index - lastIndex) });
                lastIndex = item.Index + item.Length;
                var stringSection = new StringSection
                {
                    Link = CreateLink(item),
                    Text = Regex.Replace(item.Value, "<.*?>", string.Empty),
                };
                stringSections.Add(stringSection);
            }

            stringSections.Add(new StringSection() { Text = rawText.Substring(lastIndex) });

            return stringSections;
        }

        private string CreateLink(Match item)
        {
            // Looks for a single-quoted value first, then a double-quoted one.
            var m = Regex.Match(item.Value, "'([^\"]+)'");
            if (!string.IsNullOrEmpty(m.Value))
            {
                return m.Value.Replace("'", "");
            }
            m = System.Text.RegularExpressions.Regex.Match(item.Value, "\"([^\"]+)\"");
            if (!string.IsNullOrEmpty(m.Value))
            {
                return m.Value.Replace("\"", "");
            }

            // An empty link makes CreateSpan render the anchor text as a plain span.
            return string.Empty;
        }

        /// <summary>
        /// Opens the URL only if the launcher reports it can, and writes any exception to the
        /// console.
        /// </summary>
        private ICommand _navigationCommand = new Command<string>(async (url) =>
       {
           try
           {
               if (await Launcher.CanOpenAsync(url))
               {
                   await Launcher.OpenAsync(url);
               }
           }
           catch (Exception ex)
           {
               Console.WriteLine(ex);
           }

       });

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public class StringSection
        {
            public string Text { get; set; }
            public string Link { get; set; }
        }
    }
}
