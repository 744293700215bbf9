using System;
using System.Text;
using Syravex.Logging.spi;

namespace Syravex.Logging.Layout
{
    /// <summary>
    /// Turns an event into the text an appender writes.
    /// </summary>
    public interface ILayout
    {
        /// <summary>Renders <paramref name="loggingEvent"/>.</summary>
        string Format(LoggingEvent loggingEvent);
    }

    /// <summary>
    /// Renders an event from a pattern: %d date, %t thread, %p level, %c logger name (%c{n}: its
    /// last n parts), %m message, %e exception, %n new line, %% a percent sign. A width may follow
    /// the percent sign ("%-5p" pads right to five characters, "%5p" pads left).
    /// </summary>
    public class PatternLayout : ILayout
    {
        /// <summary>The pattern used when none is given.</summary>
        public const string DefaultConversionPattern = "%d [%t] %-5p %c - %m%n";

        /// <summary>Uses <see cref="DefaultConversionPattern"/>.</summary>
        public PatternLayout() : this(DefaultConversionPattern) { }

        /// <summary>Uses <paramref name="pattern"/>.</summary>
        public PatternLayout(string pattern)
        {
            ConversionPattern = pattern;
        }

        /// <summary>The pattern (see the class remarks).</summary>
        public string ConversionPattern { get; set; }

        /// <summary>Renders <paramref name="loggingEvent"/> by the pattern; the exception, if any,
        /// follows on its own line when the pattern has no %e.</summary>
        public string Format(LoggingEvent loggingEvent)
        {
            string pattern = ConversionPattern ?? DefaultConversionPattern;
            StringBuilder sb = new StringBuilder();
            bool exceptionWritten = false;
            int i = 0;
            while (i < pattern.Length)
            {
                char c = pattern[i++];
                if (c != '%' || i >= pattern.Length)
                {
                    sb.Append(c);
                    continue;
                }

                bool leftAlign = false;
                if (pattern[i] == '-') { leftAlign = true; i++; }
                int width = 0;
                while (i < pattern.Length && char.IsDigit(pattern[i])) width = width * 10 + (pattern[i++] - '0');
                if (i >= pattern.Length) break;

                char conversion = pattern[i++];
                int precision = 0;
                if (i < pattern.Length && pattern[i] == '{')
                {
                    int end = pattern.IndexOf('}', i);
                    if (end > i)
                    {
                        int.TryParse(pattern.Substring(i + 1, end - i - 1), out precision);
                        i = end + 1;
                    }
                }

                string text;
                switch (conversion)
                {
                    case 'd': text = loggingEvent.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss,fff"); break;
                    case 't': text = loggingEvent.ThreadName; break;
                    case 'p': text = loggingEvent.Level.Name; break;
                    case 'c': text = LastParts(loggingEvent.LoggerName, precision); break;
                    case 'm': text = loggingEvent.RenderedMessage; break;
                    case 'e': text = loggingEvent.ExceptionString; exceptionWritten = true; break;
                    case 'n': text = Environment.NewLine; break;
                    case '%': text = "%"; break;
                    default: text = "%" + conversion; break;
                }

                if (text == null) text = string.Empty;
                if (text.Length < width) text = leftAlign ? text.PadRight(width) : text.PadLeft(width);
                sb.Append(text);
            }

            if (!exceptionWritten && loggingEvent.ExceptionString.Length > 0)
                sb.Append(loggingEvent.ExceptionString).Append(Environment.NewLine);

            return sb.ToString();
        }

        private static string LastParts(string name, int count)
        {
            if (name == null || count <= 0) return name;
            string[] parts = name.Split('.');
            if (parts.Length <= count) return name;
            return string.Join(".", parts, parts.Length - count, count);
        }
    }
}
