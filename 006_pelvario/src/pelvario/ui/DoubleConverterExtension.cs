/*
 * Provides markup extensions for numbers. DoubleConverterExtension hands out a new
 * DoubleTextConverter configured with a multiplier and a format string. DPIDoubleExtension is a
 * DoubleExtension whose RoundingUnit is set to the current HighDpiExtensions.dpi_ratio when it is
 * constructed.
 */
using System;
using pelvario.ui.converters;
using System.Windows.Markup;
using pelvario.ui.dpi;

namespace pelvario.ui
{
    class DoubleConverterExtension : MarkupExtension
    {
        /// <summary>
        /// The defaults are a multiplier of 1 and a null format.
        /// </summary>
        public DoubleConverterExtension() : this(1,null) { }

        public DoubleConverterExtension(double Multiplier) : this(Multiplier, null) { }

        public DoubleConverterExtension(double Multiplier, String Format)
        {
            this.Multiplier = Multiplier;
            this.Format = Format;
        }

        [ConstructorArgument("Multiplier")]
        public double Multiplier { get; set; }

        [ConstructorArgument("Format")]
        public String Format { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Every ProvideValue call returns a separate converter instance.
            return new DoubleTextConverter() { Multiplier = this.Multiplier, Format = this.Format };
        }

    }

    class DPIDoubleExtension : DoubleExtension
    {
        public DPIDoubleExtension() : base()
        {
            // RoundingUnit is read from dpi_ratio at construction, so a later change to that ratio
            // does not reach extensions that already exist.
            this.RoundingUnit = dpi.HighDpiExtensions.dpi_ratio;
        }

        public DPIDoubleExtension(Double value) : base(value)
        {
            this.RoundingUnit = dpi.HighDpiExtensions.dpi_ratio;
        }
    }
}
