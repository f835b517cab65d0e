/*
 * Holds the settings of one camera group as bindable properties: each setter that notifies stores
 * the value and raises PropertyChanged, and each of the three enum settings is paired with a text
 * form, so setting either side updates the other's field. Equality covers eight fields that
 * describe the stream and its storage, while camera count, the use flag, sizes, hours and the two
 * IDs take no part. Clone builds a copy through the private fields, so no events fire on the copy.
 */
using Calculator.Lang;
using System;
using System.ComponentModel;

namespace Calculator.Model
{
    public class InputData : INotifyPropertyChanged, IEquatable<InputData>, ICloneable
    {
        private int? _FPS;
        private int? _CountCamers;
        private UInt32 _FrameSize;
        private UInt32 _PackageLengh;
        private int? _CountDays;
        private int _HoursOfrecording;
        private typeRecord? _TypeRecord;
        private Display? _View;
        private CameraDetector? _ViewCDetector;
        private String _NameScene;
        private String _Codec;
        private String _Resolution;
        private String _CamerasDetector;
        private String _TextTypeRecord;
        private String _TextDisplay;
        private Boolean _IsUseInSolve;
        private int _SceneID;
        private int _CodecID;

        
        /// <summary>
        /// Raised with the property name as a plain string, so the literal passed in each setter
        /// must match the property name for a binding to refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        public void RaisePropertyChanged(String propertyName)
        {
            // Checking for null first keeps a setter from throwing when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
            }
        }

        public InputData()
        {
            // New groups take part in the solution by default, and the detector text starts as the
            // description of WithCameraDetector while _ViewCDetector itself stays null until a
            // setter runs.
            _IsUseInSolve = true;
            _CamerasDetector = ReflectionHelpers.GetCustomDescription(CameraDetector.WithCameraDetector);
        }

        public Boolean IsUseInSolve
        {
            get {return _IsUseInSolve;}
            set { _IsUseInSolve = value; RaisePropertyChanged("IsUseInSolve"); }
        }
        public int? FPS
        {
            get { return _FPS; }
            set { _FPS = value; RaisePropertyChanged("FPS"); }
        }
        public int? CountCamers
        {
            get { return _CountCamers; }
            set { _CountCamers = value; RaisePropertyChanged("CountCamers"); }
        }
        public UInt32 FrameSize
        {
            get { return _FrameSize; }
            set { _FrameSize = value; RaisePropertyChanged("FrameSize"); }
        }
        public UInt32 PackageLengh
        {
            get {return _PackageLengh;}
            set { _PackageLengh = value; RaisePropertyChanged("PackageLengh"); }
        }
        public int? CountDays
        {
            get { return _CountDays; }
            set { _CountDays = value; RaisePropertyChanged("CountDays"); }
        }
        public int HoursOfrecording
        {
            get { return _HoursOfrecording; }
            set { _HoursOfrecording = value; RaisePropertyChanged("HoursOfrecording"); }
        }
        public typeRecord? TypeRecord
        {
            get { return _TypeRecord; }
            // Setting the enum also refreshes _TextTypeRecord from it and notifies both names, so
            // a control bound to the text form updates as well.
            set { _TypeRecord = value; _TextTypeRecord = ReflectionHelpers.GetCustomDescription(_TypeRecord); RaisePropertyChanged("TypeRecord"); RaisePropertyChanged("TextTypeRecord"); }
        }
        public Display? View
        {
            get { return _View; }
            set { _View = value; _TextDisplay = ReflectionHelpers.GetCustomDescription(_View); RaisePropertyChanged("View"); RaisePropertyChanged("TextDisplay"); }
        }
        public CameraDetector? ViewCDetector
        {
            get { return _ViewCDetector; }
            // Only the CamerasDetector name is notified here, which keeps bindings on the text in
            // step; the ViewCDetector name itself is not raised.
            set { _ViewCDetector = value; _CamerasDetector = ReflectionHelpers.GetCustomDescription(_ViewCDetector); RaisePropertyChanged("CamerasDetector"); }
        }
        public String NameScene
        {
            get { return _NameScene; }
            set { _NameScene = value; RaisePropertyChanged("NameScene"); }
        }
        public String Codec
        {
            get { return _Codec; }
            set { _Codec = value; RaisePropertyChanged("Codec");}
        }
        public String Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; RaisePropertyChanged("Resolution"); }
        }
        public String TextTypeRecord
        {
            get { return _TextTypeRecord; }
            set 
            { 
                // The text is turned back into the enum through ReflectionHelpers.StringToEnum and
                // cast; only TextTypeRecord is notified, not TypeRecord.
                _TypeRecord = (typeRecord)ReflectionHelpers.StringToEnum(value, typeof(typeRecord));
                _TextTypeRecord = value; 
                RaisePropertyChanged("TextTypeRecord");
            }
        }

        public String TextDisplay
        {
            get { return _TextDisplay; }
            set
            {
                _View = (Display)ReflectionHelpers.StringToEnum(value, typeof(Display));
                _TextDisplay = value;
                RaisePropertyChanged("TextDisplay");
            }
        }

        public String CamerasDetector
        {
            get { return _CamerasDetector; }
            set 
            {
                // FindSolutionForGroups compares this text with the description of
                // WithCameraDetector to choose the detector flag it passes to the statistics
                // query, so this string, not the enum, drives that choice.
                _ViewCDetector = (CameraDetector)ReflectionHelpers.StringToEnum(value, typeof(CameraDetector));
                _CamerasDetector = value; 
                RaisePropertyChanged("CamerasDetector"); 
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;          
            }
            if (ReferenceEquals(this, obj))
            {
                return true;      
            }
            // Comparing exact runtime types keeps an instance of a derived type from equalling a
            // base instance.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            return Equals(obj as InputData);
        }
        

        public bool Equals(InputData other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (GetType() != other.GetType())
                return false;
            // Counts matching fields and demands all eight; e.g. two groups differing only in
            // CountCamers are equal, while a different FPS leaves the count at 7 and gives false.
            // The text forms are not compared, only their enum fields.
            Int32 result = 0;
            if (this.NameScene == other.NameScene) result++;
            if (this.Codec == other.Codec) result++;
            if (this.Resolution == other.Resolution) result++;
            if (this.ViewCDetector == other.ViewCDetector) result++;
            if (this.FPS == other.FPS) result++;
            if (this.CountDays == other.CountDays) result++;
            if (this.TypeRecord == other.TypeRecord) result++;
            if (this.View == other.View) result++;  
            if (result != 8)
                return false;
            return true;
        }

        /// <summary>
        /// SceneID and CodecID raise no change notification; they are passed to the statistics
        /// query as numbers.
        /// </summary>
        public int SceneID
        {
            get { return _SceneID; }
            set { _SceneID = value; }
        }
        public int CodecID
        {
            get { return _CodecID; }
            set { _CodecID = value; }
        }

        public object Clone()
        {
            // Assigning the backing fields directly skips the setters, so no PropertyChanged is
            // raised and the text and enum fields are copied as they stand, even when out of step.
            return new InputData()
            {
                _Codec = this._Codec,
                _CodecID = this._CodecID,
                _CountCamers = this._CountCamers,
                _CountDays = this._CountDays,
                _FPS = this._FPS,
                _FrameSize = this._FrameSize,
                _HoursOfrecording = this._HoursOfrecording,
                _IsUseInSolve = this._IsUseInSolve,
                _NameScene = this._NameScene,
                _PackageLengh = this._PackageLengh,
                _Resolution = this._Resolution,
                _CamerasDetector = this._CamerasDetector,
                _ViewCDetector = this._ViewCDetector,
                _SceneID = this._SceneID,
                _TextDisplay = this._TextDisplay,
                _TextTypeRecord = this._TextTypeRecord,
                _TypeRecord = this._TypeRecord,
                _View = this._View
            };
        }
    }
}
