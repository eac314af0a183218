/*
 * Accumulates report text in one buffer via append methods that return the same instance for
 * chaining; Fill clears it and ToString returns it.
 */
using System.Text;

namespace Launcher.Reporting {
    public class TextReportBase {
        private readonly StringBuilder _sb = new StringBuilder();

        public TextReportBase AppendLine() {
            _sb.AppendLine();
            return this;
        }

        public TextReportBase AppendLine(string message) {
            _sb.AppendLine(message);
            return this;
        }

        public TextReportBase AppendLine(string message, params object[] args) {
            _sb.AppendFormat(message, args).AppendLine();
            return this;
        }

        public TextReportBase AppendFormat(string message, params object[] args) {
            _sb.AppendFormat(message, args);
            return this;
        }

        /// <summary>
        /// Two line breaks first leave at least one blank line between earlier text and the ruled
        /// heading.
        /// </summary>
        public TextReportBase AppendH2(string heading) {
            _sb.AppendLine().AppendLine();
            _sb.AppendLine("----------------------");
            _sb.AppendLine(heading);
            _sb.AppendLine("----------------------");
            return this;
        }

        /// <summary>
        /// Overrides that call this first rebuild from an empty buffer.
        /// </summary>
        public virtual void Fill() {
            _sb.Clear();
        }

        public override string ToString() {
            return _sb.ToString();
        }
    }
}
