/*
 * Shows a script's input properties as rows of a name and a value text, with enum inputs as
 * drop-down lists. It writes the edited text back into another instance of the script by
 * converting it to each property's type. Row i stands for inputs[i], because rows come only from
 * ShowInputs in the same order and the user can neither add nor delete them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelnoNor.Algo;
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>The [InputParameter]s of a script, one row each: its name and an editable value.</summary>
    public class ScriptParameterGrid : DataGridView
    {
        /// <summary>
        /// Empty until ShowInputs runs, so calling ApplyInputs before it sets nothing.
        /// </summary>
        private PropertyInfo[] inputs = new PropertyInfo[0];

        public ScriptParameterGrid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Columns.Add("Parameter", "Parameter");
            Columns.Add("Value", "Value");
            Columns[0].ReadOnly = true;
        }

        /// <summary>Shows the inputs of a script and their current values.</summary>
        public void ShowInputs(object script)
        {
            Rows.Clear();
            inputs = ScriptParameters.Inputs(script.GetType()).ToArray();
            foreach (var p in inputs)
            {
                int row = Rows.Add(p.GetCustomAttribute<InputParameterAttribute>().Name ?? p.Name, null);
                var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (type.IsEnum)
                {
                    var cell = new DataGridViewComboBoxCell();
                    // Enum members that share a value print the same name, so the names are
                    // de-duplicated.
                    cell.Items.AddRange(Enum.GetValues(type).Cast<object>().Select(v => v.ToString()).Distinct().Cast<object>().ToArray());
                    Rows[row].Cells[1] = cell;
                }
                // A null value becomes an empty string.
                Rows[row].Cells[1].Value = Convert.ToString(p.GetValue(script), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Sets the script's inputs to the values shown; a value that doesn't convert names its parameter.</summary>
        public void ApplyInputs(object script)
        {
            // Commits a cell that is still being edited, so its text is the one read.
            EndEdit();
            for (int i = 0; i < inputs.Length; i++)
            {
                string text = Convert.ToString(Rows[i].Cells[1].Value, CultureInfo.InvariantCulture);
                try
                {
                    // Empty text on a nullable property sets null instead of being converted.
                    inputs[i].SetValue(script, text == "" && Nullable.GetUnderlyingType(inputs[i].PropertyType) != null
                        ? null : ScriptParameters.Convert(text, inputs[i].PropertyType));
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                {
                    // The message reads as the shown parameter name, a colon, then the conversion
                    // error.
                    throw new FormatException(Rows[i].Cells[0].Value + ": " + e.Message, e);
                }
            }
        }
    }
}
