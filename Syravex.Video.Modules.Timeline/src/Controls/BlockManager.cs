using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syravex.Video.Modules.Timeline.Controls
{
    /// <summary>
    /// Splits a date-time picker's format into blocks (year, month, day, hour, minute, second,
    /// AM/PM and the literal text between them), writes the picker's value into its text box and
    /// edits the value one block at a time: the selected block is stepped up or down or typed in
    /// digit by digit. For example "MM/dd/yyyy HH:mm:ss" has the blocks MM, dd, yyyy, HH, mm and ss.
    /// </summary>
    internal class BlockManager
    {
        /// <summary>
        /// One run of a format character (for example "MM"), or literal text when Kind is '\0'.
        /// Start and Length are where the block stands in the rendered text.
        /// </summary>
        private class Block
        {
            public char Kind;
            public string Pattern;
            public int Start;
            public int Length;

            /// <summary>
            /// The number of digits typed into the block before it is full (a year takes four).
            /// </summary>
            public int Digits
            {
                get { return Kind == 'y' ? 4 : 2; }
            }
        }

        private const string BlockKinds = "yMdhHmst";

        private readonly DateTimePickerControl m_picker;
        private readonly List<Block> m_blocks = new List<Block>();
        private readonly List<Block> m_editable = new List<Block>();
        private int m_selected;
        private string m_typed = string.Empty;

        /// <summary>
        /// Builds the blocks of <paramref name="format"/> (a custom date and time format) for
        /// <paramref name="picker"/>.
        /// </summary>
        public BlockManager(DateTimePickerControl picker, string format)
        {
            m_picker = picker;
            int i = 0;
            while (i < format.Length)
            {
                char c = format[i];
                int start = i;
                if (BlockKinds.IndexOf(c) >= 0)
                {
                    while (i < format.Length && format[i] == c)
                        i++;
                    Block block = new Block { Kind = c, Pattern = format.Substring(start, i - start) };
                    m_blocks.Add(block);
                    m_editable.Add(block);
                }
                else
                {
                    while (i < format.Length && BlockKinds.IndexOf(format[i]) < 0)
                        i++;
                    m_blocks.Add(new Block { Kind = '\0', Pattern = format.Substring(start, i - start) });
                }
            }
        }

        /// <summary>
        /// Writes the picker's value into its text box, block by block, and keeps the selected
        /// block selected while the text box has the focus.
        /// </summary>
        public void Render()
        {
            if (m_picker._textBox == null)
                return;
            DateTime value = m_picker.InternalValue;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (Block block in m_blocks)
            {
                string part = block.Kind == '\0'
                    ? block.Pattern
                    // A one-letter pattern ("d", "M") is a standard format on its own; '%' makes it custom.
                    : value.ToString(block.Pattern.Length == 1 ? "%" + block.Pattern : block.Pattern, CultureInfo.CurrentCulture);
                block.Start = text.Length;
                block.Length = part.Length;
                text.Append(part);
            }
            m_picker._textBox.Text = text.ToString();
            if (m_picker._textBox.IsKeyboardFocusWithin)
                Select(m_selected);
        }

        /// <summary>
        /// Selects the block under the text box's caret (the last block before it when the caret
        /// stands on literal text).
        /// </summary>
        public void ReSelect()
        {
            if (m_picker._textBox == null || m_editable.Count == 0)
                return;
            int caret = m_picker._textBox.SelectionStart;
            int index = 0;
            for (int i = 0; i < m_editable.Count; i++)
            {
                if (m_editable[i].Start <= caret)
                    index = i;
            }
            Select(index);
        }

        /// <summary>
        /// Selects the previous block.
        /// </summary>
        public void Left()
        {
            Select(m_selected - 1);
        }

        /// <summary>
        /// Selects the next block.
        /// </summary>
        public void Right()
        {
            Select(m_selected + 1);
        }

        /// <summary>
        /// Selects block <paramref name="index"/> (0 is the first editable block), kept within the
        /// blocks there are. Moving to another block starts its typing anew.
        /// </summary>
        public void Select(int index)
        {
            if (m_editable.Count == 0)
                return;
            index = Math.Max(0, Math.Min(index, m_editable.Count - 1));
            if (index != m_selected)
                m_typed = string.Empty;
            m_selected = index;
            if (m_picker._textBox == null)
                return;
            Block block = m_editable[index];
            bool inHandler = m_picker.in_textBox_SelectionChanged;
            m_picker.in_textBox_SelectionChanged = true;
            try
            {
                m_picker._textBox.Select(block.Start, block.Length);
            }
            finally
            {
                m_picker.in_textBox_SelectionChanged = inHandler;
            }
        }

        /// <summary>
        /// Changes the selected block: with <paramref name="step"/> true the value moves by
        /// <paramref name="value"/> units of the block (a month, an hour, ...; AM/PM flips by twelve
        /// hours), otherwise the block is set to <paramref name="value"/>. A value the block cannot
        /// take leaves the picker's value as it is.
        /// </summary>
        public void Change(int value, bool step)
        {
            if (m_editable.Count == 0)
                return;
            Block block = m_editable[m_selected];
            DateTime current = m_picker.InternalValue;
            DateTime changed;
            try
            {
                changed = step ? Step(block.Kind, current, value) : Set(block.Kind, current, value);
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
            m_picker.Value = changed;
        }

        /// <summary>
        /// Types <paramref name="digit"/> into the selected block: the digits typed so far make the
        /// block's new value (typing 0 then 7 in a minutes block gives 07). A full block moves the
        /// selection to the next one; a number the block cannot take starts over from this digit.
        /// </summary>
        public void ChangeValue(int digit)
        {
            if (m_editable.Count == 0)
                return;
            Block block = m_editable[m_selected];
            if (block.Kind == 't')
                return;
            string typed = m_typed + digit.ToString(CultureInfo.InvariantCulture);
            if (typed.Length > block.Digits || !Fits(block.Kind, int.Parse(typed, CultureInfo.InvariantCulture), typed.Length < block.Digits))
                typed = digit.ToString(CultureInfo.InvariantCulture);
            m_typed = typed;
            int number = int.Parse(typed, CultureInfo.InvariantCulture);
            if (Fits(block.Kind, number, false))
                Change(number, false);
            if (typed.Length >= block.Digits)
                Right();
        }

        /// <summary>
        /// Whether <paramref name="number"/> can stand in a block of <paramref name="kind"/>; a
        /// block still being typed may hold 0 for now.
        /// </summary>
        private static bool Fits(char kind, int number, bool partial)
        {
            int min = (kind == 'M' || kind == 'd' || kind == 'h' || kind == 'y') && !partial ? 1 : 0;
            int max;
            switch (kind)
            {
                case 'y': max = 9999; break;
                case 'M': max = 12; break;
                case 'd': max = 31; break;
                case 'h': max = 12; break;
                case 'H': max = 23; break;
                default: max = 59; break;
            }
            return number >= min && number <= max;
        }

        private static DateTime Step(char kind, DateTime value, int count)
        {
            switch (kind)
            {
                case 'y': return value.AddYears(count);
                case 'M': return value.AddMonths(count);
                case 'd': return value.AddDays(count);
                case 'h':
                case 'H': return value.AddHours(count);
                case 'm': return value.AddMinutes(count);
                case 's': return value.AddSeconds(count);
                default: return value.AddHours(value.Hour < 12 ? 12 : -12);
            }
        }

        private static DateTime Set(char kind, DateTime value, int number)
        {
            switch (kind)
            {
                case 'y':
                    return new DateTime(number, value.Month, Math.Min(value.Day, DateTime.DaysInMonth(number, value.Month)), value.Hour, value.Minute, value.Second, value.Kind);
                case 'M':
                    return new DateTime(value.Year, number, Math.Min(value.Day, DateTime.DaysInMonth(value.Year, number)), value.Hour, value.Minute, value.Second, value.Kind);
                case 'd':
                    return new DateTime(value.Year, value.Month, number, value.Hour, value.Minute, value.Second, value.Kind);
                case 'h':
                    // Twelve-hour clock: 12 is the first hour of its half of the day.
                    return value.Date.AddHours((number % 12) + (value.Hour >= 12 ? 12 : 0)).AddMinutes(value.Minute).AddSeconds(value.Second);
                case 'H':
                    return new DateTime(value.Year, value.Month, value.Day, number, value.Minute, value.Second, value.Kind);
                case 'm':
                    return new DateTime(value.Year, value.Month, value.Day, value.Hour, number, value.Second, value.Kind);
                default:
                    return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, number, value.Kind);
            }
        }
    }
}
