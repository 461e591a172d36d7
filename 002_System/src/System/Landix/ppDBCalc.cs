/*
 * Computes a count, sum, minimum or maximum of one data column for a report label and shows it as
 * the label's text. It works in one of two modes. When CalculaGrupo is false, CalcField is called
 * per row and folds the current row's Field value into the dvalue accumulator. When it is true,
 * SetValueField asks the parent band's data source for the aggregate over the rows matching the
 * band's current group Fields and Values. Setting TipoCalculo reseeds the accumulator, and
 * EsvaziaValorField relies on that to clear it.
 */
namespace System.Landix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;

    /// <summary>
    /// ToolboxBitmap(typeof(ppDBCalc)) makes the toolbox look for an embedded bitmap resource named
    /// after this type.
    /// </summary>
    [ToolboxBitmap(typeof(ppDBCalc)), DesignTimeVisible(true)]
    public class ppDBCalc : ppLabelBase
    {
        /// <summary>
        /// Column name read in CalcField, also concatenated as written into the aggregate
        /// expression in SetValueField.
        /// </summary>
        private string _field = "";
        /// <summary>
        /// Running result; its zero default already matches the seed for dcSum, the default kind
        /// below.
        /// </summary>
        private decimal dvalue;
        private DcCalc _dccalc = DcCalc.dcSum;

        /// <summary>
        /// Re-declared only to show the base property in the property grid under Report; get and
        /// set pass straight through.
        /// </summary>
        [Browsable(true), Category("Report")]
        public override bool Ajustar
        {
            get
            {
                return base.Ajustar;
            }
            set
            {
                base.Ajustar = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid but still settable in code; its value decides whether
        /// CalcField or SetValueField produces the result.
        /// </summary>
        [Browsable(false), Category("Report")]
        public override bool CalculaGrupo
        {
            get
            {
                return base.CalculaGrupo;
            }
            set
            {
                base.CalculaGrupo = value;
            }
        }

        [Browsable(true), Category("Report")]
        public string Field
        {
            get
            {
                return this._field;
            }
            set
            {
                this._field = value;
            }
        }

        /// <summary>
        /// Setting this, even to the kind it already has, resets the accumulator to that kind's
        /// seed, so changing it mid-report discards what was gathered.
        /// </summary>
        [Category("Report"), Browsable(true)]
        public DcCalc TipoCalculo
        {
            get
            {
                return this._dccalc;
            }
            set
            {
                this._dccalc = value;
                if (this._dccalc == DcCalc.dcMin)
                {
                    // Seeds the running minimum with decimal.MaxValue, which makes the first row read
                    // in CalcField always replace it.
                    this.Value = decimal.MaxValue;
                }
                else if (this._dccalc == DcCalc.dcMax)
                {
                    // Seeds the running maximum with decimal.MinValue, so any real value from the
                    // first row is larger.
                    this.Value = decimal.MinValue;
                }
                else
                {
                    // Count and sum both start from zero.
                    this.Value = 0M;
                }
            }
        }

        /// <summary>
        /// Same storage as dvalue; the min/max comparisons in CalcField read through this property
        /// while writes go to dvalue directly.
        /// </summary>
        internal decimal Value
        {
            get
            {
                return this.dvalue;
            }
            set
            {
                this.dvalue = value;
            }
        }
        /// <summary>
        /// Per-row step, skipped entirely when CalculaGrupo is set because SetValueField then
        /// computes the whole aggregate at once. Parent must be a ppBandBase, or the casts below
        /// throw.
        /// </summary>
        internal override void CalcField()
        {
            if (!this.CalculaGrupo)
            {
                // Count adds one per call whatever Field holds, so Field is not read here.
                if (this.TipoCalculo == DcCalc.dcCount)
                {
                    this.dvalue += 1M;
                }
                else if (this.TipoCalculo == DcCalc.dcSum)
                {
                    ppBandBase parent = (ppBandBase) base.Parent;
                    // Example: rows holding 10.5 and 4 in Field give 0 + 10.5 + 4 = 14.5.
                    this.dvalue += parent.DataSource.FieldByName(this.Field).AsDecimal;
                }
                else if (this.TipoCalculo == DcCalc.dcMin)
                {
                    ppBandBase band = (ppBandBase) base.Parent;
                    // Example with the MaxValue seed and rows 7, 3, 9: 7 replaces the seed, 3
                    // replaces 7, 9 is ignored, leaving 3.
                    if (band.DataSource.FieldByName(this.Field).AsDecimal < this.Value)
                    {
                        this.dvalue = band.DataSource.FieldByName(this.Field).AsDecimal;
                    }
                }
                else if (this.TipoCalculo == DcCalc.dcMax)
                {
                    ppBandBase band = (ppBandBase) base.Parent;
                    // Mirror of the minimum: with the MinValue seed, rows 7, 3, 9 leave 9.
                    if (band.DataSource.FieldByName(this.Field).AsDecimal > this.Value)
                    {
                        this.dvalue = band.DataSource.FieldByName(this.Field).AsDecimal;
                    }
                }
            }
        }

        /// <summary>
        /// A count is converted to int so it shows without decimals, 14 rather than 14.00; every
        /// other kind is formatted with DisplayFormat.
        /// </summary>
        internal string GetTextDataSet()
        {
            if (this.TipoCalculo == DcCalc.dcCount)
            {
                return Convert.ToInt32(this.dvalue).ToString();
            }
            return this.dvalue.ToString(this.DisplayFormat);
        }

        /// <summary>
        /// In group mode, replaces dvalue with the aggregate of Field over the band's rows whose
        /// group Fields equal the Values at the same index. In per-row mode it keeps what CalcField
        /// gathered. Either way it then refreshes Text.
        /// </summary>
        internal override void SetValueField()
        {
            if (this.CalculaGrupo)
            {
                string expression = "";
                string filter = "";
                object result = null;
                ppBandBase parent = (ppBandBase) base.Parent;
                // The raw DataTable is used only to read column types, which decide how each group
                // value is quoted.
                DataTable dataSource = parent.DataSource.DataSource;
                ArrayList fields = parent.Fields;
                ArrayList values = parent.Values;
                if (this.TipoCalculo == DcCalc.dcCount)
                {
                    int i;
                    expression = "COUNT(" + this.Field + ")";
                    // With no group fields or no values the aggregate covers every row, using an
                    // empty filter.
                    if ((fields.Count <= 0) || (values.Count <= 0))
                    {
                        result = parent.DataSource.Compute(expression, "");
                        // A result whose text is blank, as when no row matches, is turned into 0.
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    else
                    {
                        // One equality per group field, each prefixed with " AND "; fields and
                        // values are paired by position.
                        for (i = 0; i < fields.Count; i++)
                        {
                            // String columns are quoted and embedded quotes doubled, so a value
                            // O'Neil becomes 'O''Neil'; other types are written as they are, using
                            // the invariant culture, dates between # (see Literal).
                            if (dataSource.Columns[fields[i].ToString()].DataType == Type.GetType("System.String"))
                            {
                                filter = filter + " AND " + fields[i] + " = '" + Convert.ToString(values[i]).Replace("'", "''") + "'";
                            }
                            else
                            {
                                filter = filter + " AND " + fields[i] + " = " + Literal(values[i]);
                            }
                        }
                        // Drops the leading " AND" (four characters). Example: fields CLIENTE and
                        // ANO with values O'Neil and 2020 leave " CLIENTE = 'O''Neil' AND ANO =
                        // 2020", the leading space kept.
                        filter = filter.Substring(4);
                        result = parent.DataSource.Compute(expression, filter);
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    this.dvalue = new Fenvivik_Object(result).AsDecimal;
                }
                else if (this.TipoCalculo == DcCalc.dcSum)
                {
                    int i;
                    // Same filter building as the count branch, with only the aggregate function
                    // different, so a change to the quoting has to be made in all four branches.
                    expression = "SUM(" + this.Field + ")";
                    if ((fields.Count <= 0) || (values.Count <= 0))
                    {
                        result = parent.DataSource.Compute(expression, "");
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    else
                    {
                        for (i = 0; i < fields.Count; i++)
                        {
                            if (dataSource.Columns[fields[i].ToString()].DataType == Type.GetType("System.String"))
                            {
                                filter = filter + " AND " + fields[i] + " = '" + Convert.ToString(values[i]).Replace("'", "''") + "'";
                            }
                            else
                            {
                                filter = filter + " AND " + fields[i] + " = " + Literal(values[i]);
                            }
                        }
                        filter = filter.Substring(4);
                        result = parent.DataSource.Compute(expression, filter);
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    this.dvalue = new Fenvivik_Object(result).AsDecimal;
                }
                else if (this.TipoCalculo == DcCalc.dcMax)
                {
                    int i;
                    // When nothing matches, this branch falls back to 0, not to the
                    // decimal.MinValue seed that CalcField uses.
                    expression = "MAX(" + this.Field + ")";
                    if ((fields.Count <= 0) || (values.Count <= 0))
                    {
                        result = parent.DataSource.Compute(expression, "");
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    else
                    {
                        for (i = 0; i < fields.Count; i++)
                        {
                            if (dataSource.Columns[fields[i].ToString()].DataType == Type.GetType("System.String"))
                            {
                                filter = filter + " AND " + fields[i] + " = '" + Convert.ToString(values[i]).Replace("'", "''") + "'";
                            }
                            else
                            {
                                filter = filter + " AND " + fields[i] + " = " + Literal(values[i]);
                            }
                        }
                        filter = filter.Substring(4);
                        result = parent.DataSource.Compute(expression, filter);
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    this.dvalue = new Fenvivik_Object(result).AsDecimal;
                }
                else if (this.TipoCalculo == DcCalc.dcMin)
                {
                    int i;
                    // Likewise, an empty result gives 0 here, not the decimal.MaxValue seed.
                    expression = "MIN(" + this.Field + ")";
                    if ((fields.Count <= 0) || (values.Count <= 0))
                    {
                        result = parent.DataSource.Compute(expression, "");
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    else
                    {
                        for (i = 0; i < fields.Count; i++)
                        {
                            if (dataSource.Columns[fields[i].ToString()].DataType == Type.GetType("System.String"))
                            {
                                filter = filter + " AND " + fields[i] + " = '" + Convert.ToString(values[i]).Replace("'", "''") + "'";
                            }
                            else
                            {
                                filter = filter + " AND " + fields[i] + " = " + Literal(values[i]);
                            }
                        }
                        filter = filter.Substring(4);
                        result = parent.DataSource.Compute(expression, filter);
                        if (result.ToString().Trim().Length <= 0)
                        {
                            result = 0.0;
                        }
                    }
                    this.dvalue = new Fenvivik_Object(result).AsDecimal;
                }
            }
            // Text is refreshed in both modes, so in per-row mode it shows the accumulator as it
            // stands at this call.
            this.Text = this.GetTextDataSet();
            // MaxButton only grows: it is raised to this control's bottom edge when that edge lies
            // lower, and zero-height controls are skipped.
            if ((this.Height > 0) && (base.Bottom > this.MaxButton))
            {
                this.MaxButton = base.Bottom;
            }
        }
        /// <summary>
        /// A group value as a filter literal: numbers in the invariant culture and dates between #,
        /// as DataTable expressions read them whatever the current culture.
        /// </summary>
        private static string Literal(object valor)
        {
            // Example: 5 January 2020 at midnight becomes #2020-01-05 00:00:00#; the F specifiers
            // drop trailing zero fractions, so sub-second digits appear only when present.
            if (valor is DateTime)
                return "#" + ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "#";
            // Example: 1234.5m becomes 1234.5 even when the current culture writes a decimal
            // comma.
            return Convert.ToString(valor, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Clears the accumulator back to the seed of its TipoCalculo.
        /// </summary>
        internal override void EsvaziaValorField()
        {
            // Assigning the current kind reruns the TipoCalculo setter, which reseeds dvalue with
            // 0, decimal.MaxValue or decimal.MinValue.
            this.TipoCalculo = this._dccalc;
        }
    }
}
