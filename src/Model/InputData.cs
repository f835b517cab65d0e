/*
 * Holds one row of input parameters for a camera group as a bindable object, with every property
 * setter storing its backing field and raising PropertyChanged. Enum-valued settings such as
 * record type, streams, form factor, display and detector each have a text twin filled through
 * ReflectionHelpers, and setting either side updates the other's field. The constructor presets
 * display, form factor and camera count from optional arguments. Equals compares eight descriptive
 * fields, and Clone copies the backing fields without raising events.
 */
using System;
using System.ComponentModel;

namespace Calculator.Model
{
    //Входные данные
    public class InputData : INotifyPropertyChanged, IEquatable<InputData>, ICloneable
    {

        //Включен ли в расчет
        private bool _IsUseInSolve;
        /// <summary>
        /// The constructor sets this to true for each new instance.
        /// </summary>
        public bool IsUseInSolve
        {
            get { return _IsUseInSolve; }
            set
            {
                _IsUseInSolve = value;
                RaisePropertyChanged("IsUseInSolve");
            }
        }

        //Количество кадров в секунду
        private int? _FPS;
        public int? FPS
        {
            get { return _FPS; }
            set
            {
                _FPS = value;
                RaisePropertyChanged("FPS");
            }
        }

        //Кол-во подключенных камер
        private int? _CountCamers;
        public int? CountCamers
        {
            get { return _CountCamers; }
            set
            {
                _CountCamers = value;
                RaisePropertyChanged("CountCamers");
            }
        }

        //Размер кадра 1-ого потока
        private uint _FrameSize;
        public uint FrameSize
        {
            get { return _FrameSize; }
            set
            {
                _FrameSize = value;
                RaisePropertyChanged("FrameSize");
            }
        }

        //Размер кадра 2-ого потока
        private uint _TwoFrameSize;
        public uint TwoFrameSize
        {
            get { return _TwoFrameSize; }
            set
            {
                _TwoFrameSize = value;
                RaisePropertyChanged("TwoFrameSize");
            }
        }

        //Размер пакета данных
        private uint _PackageLengh;
        public uint PackageLengh
        {
            get { return _PackageLengh; }
            set
            {
                _PackageLengh = value;
                RaisePropertyChanged("PackageLengh");
            }
        }

        //Сутки хранения
        private int? _CountDays;
        public int? CountDays
        {
            get { return _CountDays; }
            set
            {
                _CountDays = value;
                RaisePropertyChanged("CountDays");
            }
        }

        //Часы записи
        private int _HoursOfrecording;
        public int HoursOfrecording
        {
            get { return _HoursOfrecording; }
            set
            {
                _HoursOfrecording = value;
                RaisePropertyChanged("HoursOfrecording");
            }
        }

        //Тип записи
        private typeRecord? _TypeRecord;
        public typeRecord? TypeRecord
        {
            get { return _TypeRecord; }
            set
            {
                _TypeRecord = value;
                // The text twin is written to its backing field rather than through
                // TextTypeRecord, so the description is not parsed back; both names are raised so
                // bindings on either property refresh.
                _TextTypeRecord = ReflectionHelpers.GetCustomDescription(_TypeRecord);
                RaisePropertyChanged("TypeRecord");
                RaisePropertyChanged("TextTypeRecord");
            }

        }

        //Два потока
        private twoStream? _TwoStream;
        public twoStream? TwoStream
        {
            get { return _TwoStream; }
            set
            {
                _TwoStream = value;
                // Only _TextTwoStream follows this setter, and _BoolTwoStream is updated only by
                // the TextTwoStream setter.
                _TextTwoStream = ReflectionHelpers.GetCustomDescription(_TwoStream);
                RaisePropertyChanged("TwoStream");
                RaisePropertyChanged("TextTwoStream");
            }
        }

        //Тип сервера
        private formFactor? _FormFactor;
        /// <summary>
        /// CreateConfiguration reads FormFactor.Value and View.Value as strings to match the
        /// ComputerBody and View columns of the configuration table, so both must be set on groups
        /// passed there.
        /// </summary>
        public formFactor? FormFactor
        {
            get { return _FormFactor; }
            set
            {
                _FormFactor = value;
                _TextFormFactor = ReflectionHelpers.GetCustomDescription(_FormFactor);
                RaisePropertyChanged("FormFactor");
                RaisePropertyChanged("TextFormFactor");
            }
        }

        //Дисплей
        public Display? _View;
        /// <summary>
        /// _View is a public field, so code that writes it directly skips the TextDisplay update
        /// and both notifications.
        /// </summary>
        public Display? View
        {
            get { return _View; }
            set
            {
                _View = value;
                _TextDisplay = ReflectionHelpers.GetCustomDescription(_View);
                RaisePropertyChanged("View");
                RaisePropertyChanged("TextDisplay");
            }
        }

        //Детекторы камер
        private CameraDetector? _ViewCDetector;
        public CameraDetector? ViewCDetector
        {
            get { return _ViewCDetector; }
            set
            {
                _ViewCDetector = value;
                _CamerasDetector = ReflectionHelpers.GetCustomDescription(_ViewCDetector);
                // Only "CamerasDetector" is raised here, not "ViewCDetector".
                RaisePropertyChanged("CamerasDetector");
            }
        }

        //Название сцены
        private string _NameScene;
        public string NameScene
        {
            get { return _NameScene; }
            set
            {
                _NameScene = value;
                RaisePropertyChanged("NameScene");
            }
        }

        //Кодек
        private string _Codec;
        public string Codec
        {
            get { return _Codec; }
            set
            {
                _Codec = value;
                RaisePropertyChanged("Codec");
            }
        }

        //Разрешение
        private string _Resolution;
        public string Resolution
        {
            get { return _Resolution; }
            set
            {
                _Resolution = value;
                RaisePropertyChanged("Resolution");
            }
        }
        //Тип записи как строка
        private string _TextTypeRecord;
        public string TextTypeRecord
        {
            get { return _TextTypeRecord; }
            set
            {
                // The text setters parse the description back into the enum through StringToEnum
                // and then raise only the text property's name, not the enum property's name.
                _TypeRecord = (typeRecord)ReflectionHelpers.StringToEnum(value, typeof(typeRecord));
                _TextTypeRecord = value;
                RaisePropertyChanged("TextTypeRecord");
            }
        }

        //Детекторы камер как строка
        private string _CamerasDetector;
        

        //Отображение как строка
        private string _TextDisplay;
        

        //Два потока как строка
        private string _TextTwoStream;
        public string TextTwoStream
        {
            get { return _TextTwoStream; }
            set
            {
                _TwoStream = (twoStream)ReflectionHelpers.StringToEnum(value, typeof(twoStream));
                // The text is also turned into the bool flag, so BoolTwoStream follows changes
                // made through this setter.
                _BoolTwoStream = ReflectionHelpers.EnumValueToBool(value, typeof(twoStream));
                _TextTwoStream = value;
                RaisePropertyChanged("TextTwoStream");
            }
        }

        //Тип сервера как строка
        private string _TextFormFactor;
        public string TextFormFactor
        {
            get { return _TextFormFactor; }
            set
            {
                _FormFactor = (formFactor)ReflectionHelpers.StringToEnum(value, typeof(formFactor));
                _TextFormFactor = value;
                RaisePropertyChanged("TextFormFactor");
            }
        }

        //Значение bool для TwoStream
        private bool _BoolTwoStream;
        public bool BoolTwoStream
        {
            get { return _BoolTwoStream; }
            // Setting BoolTwoStream raises no notification and leaves TwoStream and its text
            // unchanged.
            set { _BoolTwoStream = value; }
        }

        public string TextDisplay
        {
            get { return _TextDisplay; }
            set
            {
                _View = (Display)ReflectionHelpers.StringToEnum(value, typeof(Display));
                _TextDisplay = value;
                RaisePropertyChanged("TextDisplay");
            }
        }

        public string CamerasDetector
        {
            get { return _CamerasDetector; }
            set
            {
                _ViewCDetector = (CameraDetector)ReflectionHelpers.StringToEnum(value, typeof(CameraDetector));
                _CamerasDetector = value;
                RaisePropertyChanged("CamerasDetector");
            }
        }



        public InputData(params object[] dispformfactor)
        {
            _IsUseInSolve = true;
            // The detector text is preset from CameraDetector.HardCameraDetector, while
            // _ViewCDetector itself stays null until it is set.
            _CamerasDetector = ReflectionHelpers.GetCustomDescription(CameraDetector.HardCameraDetector);
            // Arguments are positional: [0] is the display, [1] the form factor and an optional
            // [2] the camera count. With no arguments or a null [0], only the defaults above
            // apply; otherwise [1] must exist, since it is read unconditionally.
            if ((dispformfactor.Length > 0) && (dispformfactor[0] != null))
            {

                _View = (Display?)dispformfactor[0];/// дисплей
                _TextDisplay = ReflectionHelpers.GetCustomDescription(dispformfactor[0]);//дисплей
                // A server without a display is preset to no second stream.
                if (_View == Display.ServerWithOutDisplay)
                {
                    _TwoStream = twoStream.No;
                    _TextTwoStream = ReflectionHelpers.GetCustomDescription(_TwoStream);
                }


                // The unboxing casts need a boxed formFactor or null at [1] and a boxed int at
                // [2]; any other type throws InvalidCastException.
                _FormFactor = (formFactor?)dispformfactor[1];
                _TextFormFactor = ReflectionHelpers.GetCustomDescription(dispformfactor[1]);
                if (dispformfactor.Length == 3)
                {
                    _CountCamers = (int)dispformfactor[2];
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(System.Object obj)
        {
            // Проверка на null
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // Версия и тип верны, выбзываем реализацию IEquatable:
            return Equals(obj as InputData);

        }
        /// <summary>
        /// Every instance hashes to 0, which stays consistent with Equals even while the compared
        /// fields change, but hashed collections then place all instances in one bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }


        public bool Equals(InputData other)
        {
            if (other == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (this.GetType() != other.GetType())
            {
                return false;
            }
            // Eight fields are compared: scene name, codec, resolution, detector, FPS, storage
            // days, record type and display. Camera count, form factor, streams, frame sizes,
            // packet length, hours and IDs do not affect equality. Strings compare by value, and
            // two nullable values are equal when both are null.
            int matches = 0;

            if (NameScene == other.NameScene) { matches++; }
            if (Codec == other.Codec) { matches++; }
            if (Resolution == other.Resolution) { matches++; }
            if (ViewCDetector == other.ViewCDetector) { matches++; }
            if (FPS == other.FPS) { matches++; }
            if (CountDays == other.CountDays) { matches++; }
            if (TypeRecord == other.TypeRecord) { matches++; }
            if (View == other.View) { matches++; }

            if (matches != 8) { return false; }

            return true;
        }

        //Идентификатор сцены
        private int _SceneID;
        /// <summary>
        /// SceneID and CodecID raise no change notification.
        /// </summary>
        public int SceneID
        {
            get { return _SceneID; }
            set { _SceneID = value; }
        }

        //Идентификатор кодека
        private int _CodecID;
        public int CodecID { get { return _CodecID; } set { _CodecID = value; } }

        /// <summary>
        /// Setting the backing fields directly bypasses the setters, so the copy raises no events,
        /// calls no ReflectionHelpers and does not carry over PropertyChanged handlers. The
        /// parameterless call runs the params constructor with an empty array, and the copied
        /// fields then overwrite its defaults.
        /// </summary>
        public object Clone()
        {
            return new InputData()
            {
                _Codec = _Codec,
                _CodecID = _CodecID,
                _CountCamers = _CountCamers,
                _CountDays = _CountDays,
                _FPS = _FPS,
                _FrameSize = _FrameSize,
                _TwoFrameSize = _TwoFrameSize,
                _HoursOfrecording = _HoursOfrecording,
                _IsUseInSolve = _IsUseInSolve,
                _NameScene = _NameScene,
                _PackageLengh = _PackageLengh,
                _Resolution = _Resolution,
                _CamerasDetector = _CamerasDetector,
                _ViewCDetector = _ViewCDetector,
                _SceneID = _SceneID,
                _TextDisplay = _TextDisplay,
                _TextTypeRecord = _TextTypeRecord,
                _TwoStream = _TwoStream,
                _TextTwoStream = _TextTwoStream,
                _BoolTwoStream = _BoolTwoStream,
                _FormFactor = _FormFactor,
                _TextFormFactor = _TextFormFactor,
                _TypeRecord = _TypeRecord,
                _View = _View

            };
        }
    }
}
