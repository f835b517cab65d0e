namespace Calculator.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calculator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Приложение распространяется по лицензии GPL. Продолжите работу с приложением?.
        /// </summary>
        internal static string AgreementMessage {
            get {
                return ResourceManager.GetString("AgreementMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap computer1 {
            get {
                object obj = ResourceManager.GetObject("computer1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap computer2 {
            get {
                object obj = ResourceManager.GetObject("computer2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap corridor {
            get {
                object obj = ResourceManager.GetObject("corridor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Необходимо исправить ошибку ввода в ячейку.
        /// </summary>
        internal static string ErrorInput {
            get {
                return ResourceManager.GetString("ErrorInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Размер кадра {0}x{1}. Максимально возможный размер: {2}..
        /// </summary>
        internal static string FrameSizes {
            get {
                return ResourceManager.GetString("FrameSizes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap house {
            get {
                object obj = ResourceManager.GetObject("house", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Отправка почты не была выполнена..
        /// </summary>
        internal static string NoClickSendEmail {
            get {
                return ResourceManager.GetString("NoClickSendEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Перевыбор рабочей папки для выдачи отчета в документ Excel не была выполнена..
        /// </summary>
        internal static string NoClickToExcel {
            get {
                return ResourceManager.GetString("NoClickToExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Определите хоть одну группу для построения результатов..
        /// </summary>
        internal static string NoGroupsForSolve {
            get {
                return ResourceManager.GetString("NoGroupsForSolve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Нет бинарных результатов выполнения условий в этой системе..
        /// </summary>
        internal static string NoResultAfterSolveForMore {
            get {
                return ResourceManager.GetString("NoResultAfterSolveForMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Нет бинарных результатов выполнения условия в этой системе..
        /// </summary>
        internal static string NoResultAfterSolveForOne {
            get {
                return ResourceManager.GetString("NoResultAfterSolveForOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap production {
            get {
                object obj = ResourceManager.GetObject("production", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Удалить все группы?.
        /// </summary>
        internal static string QuestDelAllGroup {
            get {
                return ResourceManager.GetString("QuestDelAllGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Удалить группу {0}?.
        /// </summary>
        internal static string QuestDelOneGroup {
            get {
                return ResourceManager.GetString("QuestDelOneGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск переведенной строки, подобной Использование бинарных вычислений требует достаточно много памяти. Для стабильной работы рекоммендовано к использованию &lt;= 35 модулей. При таком количестве по несколько часов может составлять один тик выполнения шага модели. Сколько ждать следующего хода остается решать в любом случае пользователю..
        /// </summary>
        internal static string RequiresALotOfMemory {
            get {
                return ResourceManager.GetString("RequiresALotOfMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap street {
            get {
                object obj = ResourceManager.GetObject("street", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
