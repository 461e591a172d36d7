/*
 * Lays out and draws the two axes of a GDI+ chart owned by a Chart: the base class holds the
 * appearance settings and the shared label and tick state, and ChartXAxis and ChartYAxis do the
 * drawing. LoadLabels runs first and fills arr_labels, from the parent series' labels for the X
 * axis or from a rounded value range for the Y axis; for the Y axis that same call fixes MinValue,
 * MaxValue and ZeroBase. DrawAxis then measures each axis with GetAxisSize, carves its strip out
 * of the plot rectangle and calls Draw. Draw records tick pixel positions, the tick spacing and
 * the zero position, which read-only properties expose. Every appearance setter calls Update,
 * which passes the change on to the parent chart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

namespace System.Landix
{
    #region ChartAxis

    public class ChartAxis
    {
        #region Protected Fields

        protected Font _labelfont = new Font("Arial", 8f, FontStyle.Regular);
        protected Color _labelcolor = Color.Black;
        protected Color _ticklabelcolor = Color.Black;
        protected int _labelprecision = 2;
        protected string _label = "";
        protected Font _ticklabelfont = new Font("Arial", 8f, FontStyle.Regular);
        protected Color _majorTickColor = Color.Red;
        protected int _majorTickCount = 5;
        protected int _minorTickCount = 4;
        protected Color _minortickcolor = Color.Black;
        /// <summary>
        /// The owning chart, which may be null when the parameterless constructor is used; then
        /// Update does nothing, LoadLabels finds no data and DrawAxis returns without drawing.
        /// </summary>
        protected Chart _parent;
        /// <summary>
        /// Tick label strings in drawing order. For the X axis these are the series labels; for the
        /// Y axis they are formatted values running from the minimum at the bottom to the maximum
        /// at the top. LoadLabels rebuilds the list, and GetAxisSize, GetMaxLabelSize and the Draw
        /// methods read it.
        /// </summary>
        protected ArrayList arr_labels = new ArrayList();

        #endregion

        #region Protected Properties

        /// <summary>
        /// Y axis range: it starts as the series extremes, then LoadLabels widens it by one rounded
        /// step and pins one end to zero, or makes it symmetric around zero.
        /// </summary>
        protected float _maxValue;
        protected float _minValue;
        /// <summary>
        /// Where zero sits on the Y axis, as set by LoadLabels: 0 puts it at the bottom tick, 1 at
        /// the middle tick and 2 at the top tick. DrawLeft uses it to choose _buttonzero.
        /// </summary>
        protected int _zerobase;
        /// <summary>
        /// Pixel coordinates of the ticks from the last draw: Y positions from the top for the Y
        /// axis, and X positions from the left for the X axis major ticks. Both stay null until the
        /// first draw.
        /// </summary>
        protected float[] _minortickvalues;
        protected float[] _majortickvalues;
        /// <summary>
        /// Pixel distance between neighbouring major ticks, written by the last draw.
        /// </summary>
        protected float _ftickspacing;
        /// <summary>
        /// Pixel Y of the zero tick on the Y axis, worked out at the end of DrawLeft.
        /// </summary>
        protected float _buttonzero;

        #endregion

        #region Public Properties

        /// <summary>
        /// Every setter in this region stores the value and then calls Update so the parent chart
        /// redraws; none of them checks the value.
        /// </summary>
        public virtual Color MinorTickColor
        {
            get
            {
                return _minortickcolor;
            }
            set
            {
                _minortickcolor = value;
                Update();
            }
        }

        public virtual int MinorTickCount
        {
            get
            {
                return _minorTickCount;
            }
            set
            {
                _minorTickCount = value;
                Update();
            }
        }

        public virtual int MajorTickCount
        {
            get
            {
                return _majorTickCount;
            }
            set
            {
                _majorTickCount = value;
                Update();
            }
        }

        public virtual Color MajorTickColor
        {
            get
            {
                return _majorTickColor;
            }
            set
            {
                _majorTickColor = value;
                Update();
            }
        }

        /// <summary>
        /// Sets how many decimals the Y tick labels show. LoadLabels builds the format "{0:fN}"
        /// from this value and also rounds the range headroom step to it.
        /// </summary>
        public virtual int CasasDecimais
        {
            get
            {
                return _labelprecision;
            }
            set
            {
                _labelprecision = value;
                Update();
            }
        }

        public virtual Color TickLabelColor
        {
            get
            {
                return _ticklabelcolor;
            }
            set
            {
                _ticklabelcolor = value;
                Update();
            }
        }

        public virtual Color LabelColor
        {
            get
            {
                return _labelcolor;
            }
            set
            {
                _labelcolor = value;
                Update();
            }
        }

        /// <summary>
        /// Read-only results. ZeroBase, MinValue and MaxValue are set by LoadLabels; ButtonZero,
        /// FTickSpacing and the tick arrays are set by drawing. Until those have run, they hold
        /// defaults or values from an earlier run.
        /// </summary>
        public virtual int ZeroBase
        {
            get
            {
                return _zerobase;
            }
        }

        public virtual float ButtonZero
        {
            get
            {
                return _buttonzero;
            }
        }

        public virtual float FTickSpacing
        {
            get
            {
                return _ftickspacing;
            }
        }

        public virtual float MaxValue
        {
            get
            {
                return _maxValue;
            }
        }

        public virtual float MinValue
        {
            get
            {
                return _minValue;
            }
        }

        public virtual float[] MajorTickValues
        {
            get
            {
                return _majortickvalues;
            }
        }

        public virtual float[] MinorTickValues
        {
            get
            {
                return _minortickvalues;
            }
        }

        public virtual Font TickLabelFont
        {
            get
            {
                return _ticklabelfont;
            }
            set
            {
                _ticklabelfont = value;
                Update();
            }
        }

        public virtual string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                Update();
            }
        }

        public virtual Font LabelFont
        {
            get
            {
                return _labelfont;
            }
            set
            {
                _labelfont = value;
                Update();
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// An axis with no owning chart: it keeps its settings but loads no data and draws nothing.
        /// </summary>
        public ChartAxis()
        {
            _parent = null;
        }

        public ChartAxis(Chart parent)
        {
            _parent = parent;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Draws the axis into rc, the rectangle that DrawAxis reserved. The base version draws
        /// nothing; ChartYAxis draws on the left of rc and ChartXAxis along its bottom.
        /// </summary>
        internal virtual void Draw(Graphics g, Rectangle rc)
        {
        }

        internal virtual SizeF GetLabelSize(Graphics g, string label, Font font)
        {
            return g.MeasureString(label, font);
        }

        /// <summary>
        /// Returns how thick the axis must be in pixels: its height for the X axis, its width for
        /// any other axis. It reads arr_labels, so LoadLabels must run first; with no labels and no
        /// title the result is 3.
        /// </summary>
        internal virtual int GetAxisSize(Graphics g)
        {
            int tam = 0;

            // Calcula a altura ocupada pelas labels dos eixos(graficos de linha).
            if (this is ChartXAxis)
            {
                // Calcula a altura do label do eixo.
                if (_label != "")
                {
                    // X axis example: a 15 px title plus 1.4 times a 13 px tick label (18) plus 3
                    // gives 36. The 1.4 factor matches DrawBottom, which puts the baseline 0.4 of
                    // a tick-label height down and the tick labels one full height above the
                    // bottom.
                    tam = (int)(1.0 * GetLabelSize(g, _label, _labelfont).Height);
                }
                // Calcula a altura da maior label 'tick'.
                if (arr_labels.Count > 0)
                {
                    // Label label que costuma ser maior em altura.
                    tam += (int)(1.4 * (int)GetLabelSize(g, arr_labels[0].ToString(), _ticklabelfont).Height);
                }
                tam += 3;
            }
            // Calcula a largura ocupada pelas labels dos eixos(graficos de barra).
            else
            {
                // Calcula a largura do label do eixo.
                if (_label != "")
                {
                    // The Y title is drawn one character per row, so its width is the widest
                    // character. The extra 10% matches the 1.1 factor that DrawLabelLeft uses to
                    // size the column and shift rc.
                    tam = (int)(1.1 * GetMaxCharSize(g, _label, _labelfont));
                }
                // Calcula a largura da maior label 'tick'
                int vertMaior = 0;
                if (arr_labels.Count > 0)
                {
                    // Half a tick-label height plus the 3 px added below is always more than the 2
                    // px gap plus the 0.4 × (height − 1) major tick length that DrawLeft draws to
                    // the right of the labels.
                    vertMaior = (int)(0.5 * GetLabelSize(g, arr_labels[0].ToString(), _ticklabelfont).Height);
                }
                float horMaior = GetMaxLabelSize(g);
                // Y axis example: widest title character 10 gives 11; widest label 30 × 1.1 gives
                // 33; a 13 px tick height gives 6; adding 3 makes 53 px.
                tam += (int)horMaior + vertMaior;
                tam += 3;
            }

            return tam;
        }

        /// <summary>
        /// Returns the widest tick label in the tick font plus a 10% margin, or 0 when arr_labels
        /// is empty. Each entry is cast to string, and LoadLabels adds only strings.
        /// </summary>
        internal virtual float GetMaxLabelSize(Graphics g)
        {
            float maiorTam = 0;
            float t = 0;
            foreach (string label in arr_labels)
            {
                t = g.MeasureString(label, _ticklabelfont).Width;
                if (t > maiorTam)
                {
                    maiorTam = t;
                }
            }
            maiorTam *= 1.1f;
            return maiorTam;
        }

        /// <summary>
        /// Returns the width of the widest single character of label, measuring each character on
        /// its own; an empty label gives 0. It is used to size the vertical Y title.
        /// </summary>
        internal virtual float GetMaxCharSize(Graphics g, string label, Font font)
        {
            float maiorTam = 0;
            float t = 0;
            for (int i = 0; i < label.Length; i++)
            {
                t = g.MeasureString(label[i].ToString(), font).Width;
                if (t > maiorTam)
                {
                    maiorTam = t;
                }
            }
            return maiorTam;
        }

        /// <summary>
        /// Rebuilds arr_labels for the current settings. Any change to MajorTickCount or
        /// CasasDecimais on the Y axis needs this call again before drawing, because DrawLeft reads
        /// exactly MajorTickCount + 2 labels.
        /// </summary>
        public virtual void LoadLabels()
        {
            // Label eixo X.
            if (this is ChartXAxis)
            {
                // The list is cleared first so repeated calls don't stack up duplicates. Without a
                // parent it stays empty, and the X axis then draws only its title.
                arr_labels.Clear();
                if (_parent != null)
                {
                    foreach (string label in _parent.Series.Labels)
                    {
                        arr_labels.Add(label);
                    }
                }
            }
            // Label eixo de Y.
            else
            {
                // Resetting first means a missing parent leaves max and min at 0. That case falls
                // to the last branch, which gives MajorTickCount + 2 labels that all read zero,
                // with ZeroBase 2.
                _zerobase = 0;
                _maxValue = 0;
                _minValue = 0;
                if (_parent != null)
                {
                    _maxValue = _parent.Series.MaxValue();
                    _minValue = _parent.Series.MinValue();
                }
                if (_maxValue >= _minValue)
                {
                    // For two decimals this builds "{0:f2}", so each label is its value with
                    // CasasDecimais fixed decimals in the current culture.
                    string c = string.Format("0:f{0}", _labelprecision);
                    string form = "{" + c + "}";
                    arr_labels.Clear();

                    // Zero base no centro do eixo(para os graficos de barra).
                    if (_maxValue > 0 && _minValue < 0)
                    {
                        // Zero goes in the middle, so the label count MajorTickCount + 2 must be
                        // odd. An even count is raised by one and written straight into the field
                        // without calling Update, so MajorTickCount reads the new value
                        // afterwards.
                        _zerobase = 1;

                        if (_majorTickCount % 2 == 0)
                        {
                            _majorTickCount++;
                        }

                        // numLabelsExtremo labels sit strictly between zero and each end. The
                        // range is made symmetric around zero using the larger of the two
                        // magnitudes.
                        int numLabelsExtremo = _majorTickCount / 2;
                        float extremo = _maxValue > Math.Abs(_minValue) ? _maxValue : Math.Abs(_minValue);
                        // passo is the value step between two labels.
                        double passo = (double)extremo / (numLabelsExtremo + 1);

                        // The range grows by one step rounded to CasasDecimais, and then the step
                        // is worked out again for the new range. Example: max 30, min −10 and 5
                        // major ticks give numLabelsExtremo 2, extremo 30 and step 10. Extremo
                        // becomes 40 and the step 13.333, so the labels are −40, −26.67, −13.33,
                        // 0, 13.33, 26.67 and 40.
                        extremo += (float)Math.Round(passo, _labelprecision);
                        passo = (double)extremo / (numLabelsExtremo + 1);
                        _minValue = extremo * (-1);
                        _maxValue = extremo;

                        // Minimo.
                        string sParcial = string.Format(form, _minValue);
                        arr_labels.Add(sParcial);
                        // Negative side: negative multiples of the step, up towards zero.
                        for (int i = numLabelsExtremo; i > 0; i--)
                        {
                            double dParcial = -i * passo;
                            sParcial = string.Format(form, dParcial);
                            arr_labels.Add(sParcial);
                        }

                        // Zero.
                        sParcial = string.Format(form, 0);
                        arr_labels.Add(sParcial);

                        // The positive side mirrors the negative loop, counting up from one step
                        // above zero.
                        for (int i = 1; i <= numLabelsExtremo; i++)
                        {
                            double dParcial = i * passo;
                            sParcial = string.Format(form, dParcial);
                            arr_labels.Add(sParcial);
                        }

                        // Maximo.
                        sParcial = string.Format(form, _maxValue);
                        arr_labels.Add(sParcial);
                    }
                    // Valores de barras positivos.
                    else if (_maxValue > 0 && _minValue >= 0)
                    {

                        // All values are non-negative, so the axis starts at zero and only the top
                        // grows; _zerobase stays 0. Example: max 50 and 5 major ticks give a step
                        // of 50/6 = 8.333, rounded to 8.33, so max becomes 58.33. The step is then
                        // about 9.72, and the labels are 0, 9.72, 19.44, 29.17, 38.89, 48.61 and
                        // 58.33.
                        _minValue = 0;

                        // Minimo.
                        string sParcial = string.Format(form, _minValue);
                        arr_labels.Add(sParcial);

                        double passo = (double)(_maxValue - _minValue) / (_majorTickCount + 1);
                        _maxValue += (float)Math.Round(passo, _labelprecision);
                        passo = (double)(_maxValue - _minValue) / (_majorTickCount + 1);

                        // Adds MajorTickCount labels in between, so with both ends the list holds
                        // MajorTickCount + 2 entries, one for each major tick that DrawLeft draws.
                        for (int i = 1; i <= _majorTickCount; i++)
                        {
                            double dParcial = i * passo;
                            dParcial += _minValue;
                            sParcial = string.Format(form, dParcial);
                            arr_labels.Add(sParcial);
                        }

                        // Maximo.
                        sParcial = string.Format(form, _maxValue);
                        arr_labels.Add(sParcial);
                    }
                    // Valores de barras negativos.
                    else
                    {
                        // Reached whenever max is 0 or less: zero becomes the top label, and the
                        // bottom is pushed down by one rounded step. Example: min −50, max −5 and
                        // 5 major ticks give a step of −8.333, rounded to −8.33, so min becomes
                        // −58.33. The step, taken as positive, is then about 9.72, and the labels
                        // run from −58.33 through −9.72 to 0.
                        _zerobase = 2;

                        _maxValue = 0;

                        double passo = (double)(_minValue - _maxValue) / (_majorTickCount + 1);
                        _minValue += (float)Math.Round(passo, _labelprecision);
                        // Math.Abs makes the step positive, so the loop below climbs from the
                        // minimum towards zero.
                        passo = Math.Abs((double)(_minValue - _maxValue) / (_majorTickCount + 1));

                        // Minimo.
                        string sParcial = string.Format(form, _minValue);
                        arr_labels.Add(sParcial);

                        for (int i = 1; i <= _majorTickCount; i++)
                        {
                            double dParcial = i * passo;
                            dParcial += _minValue;
                            sParcial = string.Format(form, dParcial);
                            arr_labels.Add(sParcial);
                        }

                        // Maximo.
                        sParcial = string.Format(form, _maxValue);
                        arr_labels.Add(sParcial);
                    }
                }
            }
        }

        /// <summary>
        /// Reserves this axis's strip around the plot rectangle Rect and draws into it. The Y
        /// branch shrinks Rect by ref, so afterwards Rect is the area left for the plot; the X
        /// branch leaves Rect unchanged and draws just below it.
        /// </summary>
        internal virtual void DrawAxis(Graphics g, ref Rectangle Rect)
        {
            // Desenha o eixo X.
            if (this is ChartXAxis)
            {
                if (_parent == null)
                {
                    return;
                }

                int xheight = GetAxisSize(g);
                // The X axis strip starts 2 px below Rect's bottom edge and is GetAxisSize tall.
                // When Rect has already been through the Y branch, that space was set aside there.
                Rectangle rcAxisX = new Rectangle(Rect.X, Rect.Height + Rect.Top + 2, Rect.Width, xheight);
                Draw(g, rcAxisX);
            }
            // Desenha o eixo de Y.
            else
            {
                if (_parent == null)
                {
                    return;
                }

                int yLabelHeight = (int)GetLabelSize(g, "W", LabelFont).Height;
                int xheight = _parent.XAxis.GetAxisSize(g);
                // Moves the top down by half the height of "W" in the title font and takes the X
                // axis height off the bottom. Example: Rect 0,0,400,300 with a 14 px W and a 36 px
                // X axis gives Y 7 and a height of 300 − 43 = 257.
                Rect.Y += yLabelHeight / 2;
                Rect.Height -= (yLabelHeight / 2 + xheight) ;

                int largura = GetAxisSize(g);
                int altura = Rect.Height;

                Rectangle recteAxisY = new Rectangle(Rect.X, Rect.Y, largura, altura);

                Draw(g, recteAxisY);

                // The Y axis strip is cut off the left side, so Rect now starts where plot drawing
                // should begin.
                Rect.X += recteAxisY.Width;
                Rect.Width -= recteAxisY.Width;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Lines up the text's measured right edge with rect.Right. Only X is adjusted: the text's
        /// top sits at rect.Y, and a string wider than rect starts left of rect.X.
        /// </summary>
        protected void DrawStringRight(Graphics g, SolidBrush brush, Rectangle rect, string str, Font font)
        {
            float x = rect.X + (rect.Width - GetLabelSize(g, str, font).Width);

            g.DrawString(str, font, brush, x, rect.Y);
        }

        /// <summary>
        /// Splits the leftover width evenly on both sides; when the text is wider than rect, the
        /// leftover is negative and the text spills over both edges.
        /// </summary>
        protected void DrawStringCenter(Graphics g, SolidBrush brush, Rectangle rect, string str, Font font)
        {
            float x = rect.X + ((rect.Width - GetLabelSize(g, str, font).Width) / 2);

            g.DrawString(str, font, brush, x, rect.Y);
        }

        /// <summary>
        /// Passes a property change on to the owning chart; with no parent, nothing happens.
        /// </summary>
        protected void Update()
        {
            if (_parent != null)
            {
                _parent.Update();
            }
        }

        #endregion
    }

    #endregion

    #region ChartYAxis

    /// <summary>
    /// Shown as an expandable object in a property grid. Its overrides defer to the base members
    /// and only add Browsable and DesignerSerializationVisibility attributes, which hide the
    /// computed values and show the settings.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartYAxis : ChartAxis
    {
        #region Public Constructors

        public ChartYAxis() : base()
        {
        }

        public ChartYAxis(Chart parent) : base(parent)
        {
        }

        #endregion

        #region Public Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float ButtonZero
        {
            get
            {
                return base.ButtonZero;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float FTickSpacing
        {
            get
            {
                return base.FTickSpacing;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Label
        {
            get
            {
                return base.Label;
            }
            set
            {
                base.Label = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color LabelColor
        {
            get
            {
                return base.LabelColor;
            }
            set
            {
                base.LabelColor = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float[] MajorTickValues
        {
            get
            {
                return base.MajorTickValues;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float MaxValue
        {
            get
            {
                return base.MaxValue;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float[] MinorTickValues
        {
            get
            {
                return base.MinorTickValues;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float MinValue
        {
            get
            {
                return base.MinValue;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ZeroBase
        {
            get
            {
                return base.ZeroBase;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Font LabelFont
        {
            get
            {
                return base.LabelFont;
            }
            set
            {
                base.LabelFont = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color TickLabelColor
        {
            get
            {
                return base.TickLabelColor;
            }
            set
            {
                base.TickLabelColor = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override int CasasDecimais
        {
            get
            {
                return base.CasasDecimais;
            }
            set
            {
                base.CasasDecimais = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color MajorTickColor
        {
            get
            {
                return base.MajorTickColor;
            }
            set
            {
                base.MajorTickColor = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override int MajorTickCount
        {
            get
            {
                return base.MajorTickCount;
            }
            set
            {
                base.MajorTickCount = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color MinorTickColor
        {
            get
            {
                return base.MinorTickColor;
            }
            set
            {
                base.MinorTickColor = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override int MinorTickCount
        {
            get
            {
                return base.MinorTickCount;
            }
            set
            {
                base.MinorTickCount = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Font TickLabelFont
        {
            get
            {
                return base.TickLabelFont;
            }
            set
            {
                base.TickLabelFont = value;
            }
        }

        #endregion

        #region Internal Methods

        internal override void Draw(Graphics g, Rectangle rc)
        {
            DrawLeft(g, rc);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Draws the title, a vertical line, minor and major ticks and right-aligned tick labels,
        /// then stores the tick positions and the zero position. The label loop reads
        /// MajorTickCount + 2 entries of arr_labels, which LoadLabels produces for the current
        /// count.
        /// </summary>
        protected virtual void DrawLeft(Graphics g, Rectangle rc)
        {
            // The title takes its column first; rc shrinks by ref, so everything below is drawn to
            // the right of it.
            DrawLabelLeft(g, ref rc);

            // Se não tiver ao menos algum dado, não precisa continuar.
            if (arr_labels.Count <= 0)
            {
                return;
            }

            using (Pen pScale = new Pen(_minortickcolor), pMajor = new Pen(_majorTickColor))
            using (SolidBrush brushTick = new SolidBrush(_ticklabelcolor))
            {

                // Total de divisões maiores.
                int totalParts = _majorTickCount + 1;
                // Total de divisões pequenas.
                int exParts = _minorTickCount + 1;
                // A numero de divisões menores é multiplicada pelas maiores para facilitar.
                int totalMinor = exParts * totalParts;

                int i;
                // Altura das labels do eixo.
                int axeLabelHeight = (int)GetLabelSize(g, arr_labels[0].ToString(), _ticklabelfont).Height;

                // Largura ocupada pelas labels '_ticklabelfont'.
                float labelsWidth = GetMaxLabelSize(g);
                // Parte da divisão Y.
                float y = rc.Top;
                // Parte da divisão X.
                float x = rc.X + labelsWidth + 2;

                float pX = x;
                float cX = pX + (int)(axeLabelHeight * 0.2);

                // The minor spacing splits the full height into totalMinor equal parts. Example: 5
                // major and 4 minor ticks give 6 major parts of 5 minor steps each, 30 intervals
                // in all; on a 300 px axis that is a minor step of 10 px, with majors 50 px apart.
                float tamInter = (float)(rc.Bottom - rc.Top) / (float)totalMinor;

                // Desenha tracinho menor no eixo de Y.
                _minortickvalues = new float[totalMinor + 1];
                // Every exParts-th minor position falls on a major tick, so it is skipped. Minor
                // ticks are 0.2 of a label height long; majors are 0.4 of (height − 1).
                for (i = 0; i < totalMinor; i++)
                {
                    _minortickvalues[i] = y;
                    // Números de tracinhos de primeira escala que quero que o valor seja
                    if (i % exParts != 0)
                    {
                        g.DrawLine(pScale, (int)pX, (int)y, (int)cX, (int)y);
                    }
                    y += tamInter;
                }

                // Desenha tracinho maior no eixo de Y.
                _ftickspacing = (float)(rc.Bottom - rc.Top) / (float)totalParts;
                y = rc.Top;
                cX = x + (int)((axeLabelHeight - 1) * 0.4);

                // Major ticks are placed top-down from rc.Top, totalParts + 1 of them counting
                // both ends, so MajorTickValues[0] is the Y of the top tick.
                _majortickvalues = new float[totalParts + 1];
                for (i = 0; i <= totalParts; i++)
                {
                    _majortickvalues[i] = y;
                    g.DrawLine(pMajor, (int)pX, (int)y, (int)cX, (int)y);
                    y += _ftickspacing;
                }

                // Desenha uma linha vertical no eixo de Y.
                g.DrawLine(pScale, (int)pX, rc.Top, (int)pX, rc.Bottom);

                // Labels are placed bottom-up, because arr_labels[0] holds the minimum. Each label
                // starts half a label height above its tick, so it is centered vertically on it.
                y = rc.Bottom - (float)(axeLabelHeight / 2);
                pX = rc.X + 2;
                float[] ticksYPosition = new float[totalParts + 1];

                // Desenha as strings no eixo de Y.
                for (i = 0; i <= totalParts; i++)
                {
                    ticksYPosition[i] = y;

                    string label = arr_labels[i].ToString();
                    // Each label is right-aligned in a box as wide as the widest label and moved 1
                    // px left, so the labels line up against the ticks.
                    Rectangle rectText = new Rectangle((int)pX, (int)y, (int)labelsWidth, axeLabelHeight);
                    rectText.Offset(-1, 0);
                    DrawStringRight(g, brushTick, rectText, label, _ticklabelfont);
                    y -= _ftickspacing;
                }

                // ButtonZero is the Y of the tick whose label is zero; adding back the half height
                // undoes the label offset. For ZeroBase 1 the array length totalParts + 1 is odd,
                // so Length / 2 is the exact middle, for example index 3 of 7. Index 0 is the
                // bottom tick and the last index is the top tick.
                if (_zerobase == 0)
                {
                    _buttonzero = ticksYPosition[0];
                    _buttonzero += axeLabelHeight / 2;
                }
                else if (_zerobase == 1)
                {
                    int tam = ticksYPosition.Length / 2;
                    _buttonzero = ticksYPosition[tam];
                    _buttonzero += axeLabelHeight / 2;
                }
                else
                {
                    _buttonzero = ticksYPosition[ticksYPosition.Length - 1];
                    _buttonzero += axeLabelHeight / 2;
                }
            }
        }

        /// <summary>
        /// Draws the Y title vertically, one character per row, centered in rc's height, then
        /// narrows rc by the width of that column. Example: a 5-character title with 12 px rows on
        /// a 200 px axis starts 70 px down. Every row uses the first character's height; a title
        /// taller than rc gets a negative offset and starts above rc.
        /// </summary>
        protected virtual void DrawLabelLeft(Graphics g, ref Rectangle rc)
        {
            if (_label != string.Empty)
            {
                string[] labelParcial = new string[_label.Length];

                int i;
                for (i = 0; i < _label.Length; i++)
                {
                    labelParcial[i] = new string(_label[i], 1);
                }

                int yLabelHeight = (int)GetLabelSize(g, labelParcial[0], _labelfont).Height;

                int posY = (rc.Height - (yLabelHeight * _label.Length)) / 2;
                int largura = (int)GetMaxCharSize(g, _label, _labelfont);

                // The column is 1.1 times the widest character and starts 0.1 of that width in. rc
                // then moves right by the same 1.1 width, matching GetAxisSize.
                Rectangle rectLabel = new Rectangle(rc.X + (int)(0.1 * largura), rc.Y + posY, (int)(1.1 * largura), yLabelHeight);
                SolidBrush brush = new SolidBrush(_labelcolor);

                for (i = 0; i < _label.Length; i++)
                {
                    DrawStringCenter(g, brush, rectLabel, labelParcial[i], _labelfont);
                    rectLabel.Offset(0, yLabelHeight);
                }
                brush.Dispose();

                rc.X += (int)(1.1 * largura);
                rc.Width -= (int)(1.1 * largura);
            }
        }

        #endregion
    }

    #endregion

    #region ChartXAxis

    /// <summary>
    /// Built like ChartYAxis, but MajorTickCount, MinorTickColor and MinorTickCount are hidden from
    /// the property grid. DrawBottom sets the major count from the labels and draws no minor ticks.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartXAxis : ChartAxis
    {
        #region Public Constructors

        public ChartXAxis() : base()
        {
        }

        public ChartXAxis(Chart parent) : base(parent)
        {
        }

        #endregion

        #region Public Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float ButtonZero
        {
            get
            {
                return base.ButtonZero;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float FTickSpacing
        {
            get
            {
                return base.FTickSpacing;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Label
        {
            get
            {
                return base.Label;
            }
            set
            {
                base.Label = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color LabelColor
        {
            get
            {
                return base.LabelColor;
            }
            set
            {
                base.LabelColor = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float[] MajorTickValues
        {
            get
            {
                return base.MajorTickValues;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float MaxValue
        {
            get
            {
                return base.MaxValue;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float[] MinorTickValues
        {
            get
            {
                return base.MinorTickValues;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override float MinValue
        {
            get
            {
                return base.MinValue;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ZeroBase
        {
            get
            {
                return base.ZeroBase;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Font LabelFont
        {
            get
            {
                return base.LabelFont;
            }
            set
            {
                base.LabelFont = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color TickLabelColor
        {
            get
            {
                return base.TickLabelColor;
            }
            set
            {
                base.TickLabelColor = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override int CasasDecimais
        {
            get
            {
                return base.CasasDecimais;
            }
            set
            {
                base.CasasDecimais = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color MajorTickColor
        {
            get
            {
                return base.MajorTickColor;
            }
            set
            {
                base.MajorTickColor = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MajorTickCount
        {
            get
            {
                return base.MajorTickCount;
            }
            set
            {
                base.MajorTickCount = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color MinorTickColor
        {
            get
            {
                return base.MinorTickColor;
            }
            set
            {
                base.MinorTickColor = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MinorTickCount
        {
            get
            {
                return base.MinorTickCount;
            }
            set
            {
                base.MinorTickCount = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Font TickLabelFont
        {
            get
            {
                return base.TickLabelFont;
            }
            set
            {
                base.TickLabelFont = value;
            }
        }

        #endregion

        #region Internal Methods

        internal override void Draw(Graphics g, Rectangle rc)
        {
            DrawBottom(g, rc);
        }

        /// <summary>
        /// Draws the title at the bottom, a horizontal baseline with major ticks and then the tick
        /// labels, and stores the tick X positions and their spacing.
        /// </summary>
        protected void DrawBottom(Graphics g, Rectangle rc)
        {
            DrawLabelBottom(g, ref rc);

            // Se não tiver nada para desnhar.
            if (arr_labels.Count <= 0)
            {
                return;
            }

            // Numero de divisões.
            _majorTickCount = arr_labels.Count;
            if (_parent != null && _parent.ChartType == ChartTypes.Line)
            {
                _majorTickCount--;
            }
            int txheigth = (int)GetLabelSize(g, arr_labels[0].ToString(), _ticklabelfont).Height;

            float maxLabelWidth = GetMaxLabelSize(g);

            float x = rc.X;
            // The baseline lies 0.4 of a label height below rc.Top, and each tick runs from it up
            // to 1 px below rc.Top.
            float y = rc.Y + (float)(txheigth * 0.4);
            float endY = rc.Y + 1;

            _ftickspacing = (float)(rc.Right - rc.Left) / (float)_majorTickCount;
            _majortickvalues = new float[_majorTickCount + 1];

            int i;
            using (Pen pMajor = new Pen(_majorTickColor))
            using (Pen pScale = new Pen(_minortickcolor))
            {
                for (i = 0; i <= _majorTickCount; i++)
                {
                    _majortickvalues[i] = x;
                    g.DrawLine(pMajor, (int)x, (int)y, (int)x, (int)endY);
                    x += _ftickspacing;
                }

                g.DrawLine(pScale, rc.Left, rc.Top + (int)(txheigth * 0.4), rc.Right, rc.Top + (int)(txheigth * 0.4));
            }

            // For a line chart each label box is maxLabelWidth wide and centered on its tick. A
            // box past the left edge is nudged 2 px right. A box past the right edge is moved so
            // its right edge is 5 px beyond rc.Right, and its text is right-aligned.
            if (_parent != null && _parent.ChartType == ChartTypes.Line)
            {
                y = rc.Bottom - (float)txheigth;
                x = rc.X - (maxLabelWidth / 2);

                // Limits the labels to the ticks drawn; for a line chart that covers every label.
                int lastLabel = Math.Min(arr_labels.Count - 1, _majorTickCount);

                using (SolidBrush brushTick = new SolidBrush(_ticklabelcolor))
                {
                    for (i = 0; i <= lastLabel; i++)
                    {
                        string label = arr_labels[i].ToString();
                        Rectangle rectText = new Rectangle((int)x, (int)y, (int)maxLabelWidth, txheigth);

                        if (rectText.Left < rc.Left)
                        {
                            rectText.Offset(2, 0);
                        }

                        if (rectText.Right > rc.Right)
                        {
                            rectText.Offset(rc.Right - rectText.Right + 5, 0);
                            DrawStringRight(g, brushTick, rectText, label, _ticklabelfont);
                        }
                        else
                        {
                            DrawStringCenter(g, brushTick, rectText, label, _ticklabelfont);
                        }
                        x += _ftickspacing;
                    }
                }
            }
            else
            {
                // Each label is centered in the slot between its two ticks, starting at rc.X; text
                // wider than a slot spills over both sides.
                y = rc.Bottom - (float)txheigth;
                x = rc.X;

                int lastLabel = Math.Min(arr_labels.Count - 1, _majorTickCount);
                using (SolidBrush brushTick = new SolidBrush(_ticklabelcolor))
                {
                    for (i = 0; i <= lastLabel; i++)
                    {
                        string label = arr_labels[i].ToString();
                        Rectangle rectText = new Rectangle((int)x, (int)y, (int)_ftickspacing, txheigth);
                        DrawStringCenter(g, brushTick, rectText, label, _ticklabelfont);
                        x += _ftickspacing;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the X title centered at the bottom of rc and takes its height off rc by ref, so
        /// the tick labels drawn afterwards at rc.Bottom sit just above it.
        /// </summary>
        protected virtual void DrawLabelBottom(Graphics g, ref Rectangle rc)
        {
            if (_label != string.Empty)
            {
                SizeF size = GetLabelSize(g, _label, _labelfont);

                int yLabelHeight = (int)size.Height;
                Rectangle rectLabel = new Rectangle(rc.X, rc.Bottom - (int)(1.0 * yLabelHeight), rc.Width, (int)(1.0 * yLabelHeight));
                float posX = (rectLabel.Width - size.Width) / 2;

                SolidBrush brush = new SolidBrush(_labelcolor);
                g.DrawString(_label, _labelfont, brush, rectLabel.X + posX - 1, rectLabel.Y);
                brush.Dispose();

                rc.Height -= (int)(1.0 * yLabelHeight);
            }
        }

        #endregion
    }

    #endregion
}
