using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
namespace Calculator.View
{
        /// <summary>
        /// The attribute only declares the conversion types for tools; Convert still checks the
        /// type itself.
        /// </summary>
        [ValueConversion(typeof(double), typeof(string))]
	public class ByteToStringConverter : IValueConverter {

		#region Variables

		private DimensionEnum _dimension;
		private FormatDimensionEnum _format;
		private bool _IsAlign;
		private double _AlignValue;
		private bool _IsHardDisk;

		#endregion

		#region Construct

		public ByteToStringConverter() {
			_dimension = DimensionEnum.None;
			_format = FormatDimensionEnum.Byte;
			_IsAlign = false;
			_IsHardDisk = false;
		}

		#endregion

		#region Dependency Properties

		public FormatDimensionEnum FormatDimension {
			get { return _format; }
			set { _format = value; }
		}

		public DimensionEnum Dimension {
			get { return _dimension; }
			set { _dimension = value; }
		}

		// Если равен true, то результат будет выравниваться по значению align
		public Boolean IsAlign {
			get { return _IsAlign; }
			set { _IsAlign = value; }
		}

		public Boolean IsHardDisk {
			get { return _IsHardDisk; }
			set { _IsHardDisk = value; }
		}

		public Double AlignValue {
			get { return _AlignValue; }
			set { _AlignValue = value; }
		}

		#endregion

		#region IValueConverter

		/// <summary>
		/// Конвертация из байт в строку
		/// </summary>
		/// <param name="value">принимает double</param>
		/// <param name="targetType"></param>
		/// <param name="parameter">принимает строку форматирования, например "{0} ГБайт доступно"</param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value == null)
				return null;
			// Only a boxed double is accepted; an int or a string gives null.
			if (!(value is double))
				return null;

			double dval = (double)value;
			if (dval < 0)
				return null;

			string StrFormat = (_format == FormatDimensionEnum.Bit ? "бит" : "байт");
			DimensionEnum dim = _dimension;
			int pos = 0;

			// The offset is added in raw units, before scaling, so it shifts the value and not the
			// displayed number.
			if (_IsAlign)
				dval = dval + _AlignValue;

			// Each pass divides by 1024 until the value drops below 1024. For example, 1536
			// becomes 1.5 after one division.
			for (int i = (int) dim; i < 10; i++) {
				if (dval < 1024) {
					pos = i;
					break;
				}
				dval = dval / 1024;
			}


			//Если выравнивание квартирное, то нужно приводить к соответствующим значением (недоступное место)
			String Format = "{0:0.00} {1}{2}";
			if (_IsAlign) {
				// Если это харддиск то жестко задаем значения
				if (_IsHardDisk) {
					Format = "{0:0.#} {1}{2}";
					double Giga = Math.Pow(1024, 3);
					double Tera = Math.Pow(1024, 4);
					// The scaled value is multiplied back to raw units so it can be compared with
					// the capacity table.
					double ValToByte = dval * Math.Pow(1024, pos);

					double[] RangeMass = new[] {250 * Giga, 300 * Giga, 450 * Giga, 500 * Giga, 600 * Giga, 750 * Giga, 900 * Giga, 1 * Tera, 2 * Tera, 3 * Tera, 4 * Tera, 5 * Tera, 6 * Tera, 7 * Tera, 8 * Tera, 9 * Tera, 10 * Tera};

					int NeededPos = -1;
					// Picks the smallest listed capacity at or above the value. For example, 320
					// GiB becomes 450 Г.
					for (int i = 0; i < RangeMass.Length; i++) {
						if (ValToByte <= RangeMass[i]) {
							NeededPos = i;
							break;
						}
					}
					// Above the last entry, the value is shown as a count of 10-unit drives
					// rounded up. For example, 25 gives "3 по 10".
					if (NeededPos == -1) // Значит больше 10  по десять
					{
						double Mod = Math.Truncate(dval / 10);
						if (dval - 10 * Mod != 0)
							Mod++;
						Format = Mod + " по {0:0} {1}{2}";
						dval = 10;
						pos = (int)DimensionEnum.T;

					} else if (NeededPos > 6) {
						pos = (int)DimensionEnum.T;
						dval = RangeMass[NeededPos] / Tera;
					} else {
						pos = (int)DimensionEnum.G;
						dval = RangeMass[NeededPos] / Giga;
					}

				} else {
					// Стандартные ДВД болванки от 2.5 до 64 
					double[] RangeMass = new[] {2.5, 3, 4, 6, 8, 12, 16, 32, 48, 64};
					// Between two sizes, values below the midpoint go to the midpoint and the rest
					// go to the upper size. For example, 35 becomes 40 and 45 becomes 48.
					for (int i = 1; i < RangeMass.Length; i++) {
						if (dval <= RangeMass[i] && dval >= RangeMass[i - 1]) {
							double Range = Math.Round((RangeMass[i] - RangeMass[i - 1])/2, 0);
							if (dval < RangeMass[i - 1] + Range) {
								dval = RangeMass[i - 1] + Math.Truncate(Range);
								break;
							}
							dval = RangeMass[i];
							break;
						}
					}
					// Values under 2.5 are raised to 2.5. Values over 64 are left unchanged.
					if (dval < RangeMass[0])
						dval = RangeMass[0];
					Format = "{0:0.#} {1}{2}";
				}


			}
			
			string strFin = String.Format(Format, dval, GetCharDimensionEnum((DimensionEnum)pos), StrFormat);

			// A string parameter wraps the finished text, for example "{0} ГБайт доступно".
			if (parameter == null || !(parameter is string))
				return strFin; // Именно строке, а не выражения Text="{Binding Path=Length, Converter={StaticResource LengthConverter}, StringFormat=???{0}!!!}"

			return String.Format(parameter.ToString(), strFin);
		}

		/// <summary>
		/// Конвертация из строки в байты
		/// </summary>
		/// <param name="value">Принимает string</param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter,
			CultureInfo culture) {
			// Conversion is one way only.
			return null;
		}
		#endregion
        #region Функции

		/// <summary>
		/// Получение строкового значения размерности
		/// </summary>
		/// <param name="Dim"></param>
		/// <returns></returns>
		private static string GetCharDimensionEnum(DimensionEnum Dim) {
			switch (Dim) {
				case DimensionEnum.K :
					return "К";
				case DimensionEnum.M:
					return "М";
				case DimensionEnum.G:
					return "Г";
				case DimensionEnum.T:
					return "Т";
				case DimensionEnum.P:
					return "П";
				default:
					return "";
			}
		}
        #endregion
	}
}
