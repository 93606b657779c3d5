namespace BoxingTimerNew {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Res {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Res() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BoxingTimerNew.Res", typeof(Res).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        internal static string ADD {
            get {
                return ResourceManager.GetString("ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить новый таймер.
        /// </summary>
        internal static string ADD_NEW_TIMER {
            get {
                return ResourceManager.GetString("ADD_NEW_TIMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Любительский бокс.
        /// </summary>
        internal static string BOXING_AMATEUR {
            get {
                return ResourceManager.GetString("BOXING_AMATEUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Классический бокс.
        /// </summary>
        internal static string BOXING_CLASSIC {
            get {
                return ResourceManager.GetString("BOXING_CLASSIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        internal static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердить.
        /// </summary>
        internal static string CONFIRM {
            get {
                return ResourceManager.GetString("CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить рекламу.
        /// </summary>
        internal static string DEL_AD_MOB_LABEL {
            get {
                return ResourceManager.GetString("DEL_AD_MOB_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на mp3,wav.
        /// </summary>
        internal static string FILE_EXTENTION {
            get {
                return ResourceManager.GetString("FILE_EXTENTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        internal static string MESSAGE {
            get {
                return ResourceManager.GetString("MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены?.
        /// </summary>
        internal static string MESSAGE_CONFIRM_DELETE {
            get {
                return ResourceManager.GetString("MESSAGE_CONFIRM_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймер [{0}] будет безвозвратно удален. Продолжить?.
        /// </summary>
        internal static string MESSAGE_CONFIRM_DELETE_TIMER {
            get {
                return ResourceManager.GetString("MESSAGE_CONFIRM_DELETE_TIMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сбросить настройки к значениям по умолчанию?.
        /// </summary>
        internal static string MESSAGE_CONFIRM_RESET {
            get {
                return ResourceManager.GetString("MESSAGE_CONFIRM_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина имени не более 50 символов.
        /// </summary>
        internal static string MESSAGE_MAX_LENGTH_TIMER_NAME {
            get {
                return ResourceManager.GetString("MESSAGE_MAX_LENGTH_TIMER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймер с таким именем уже существует.
        /// </summary>
        internal static string MESSAGE_NAME_TIMER_FOUND {
            get {
                return ResourceManager.GetString("MESSAGE_NAME_TIMER_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество таймеров не может быть более {0}.
        /// </summary>
        internal static string MESSAGE_TIMER_COUNT_MAX {
            get {
                return ResourceManager.GetString("MESSAGE_TIMER_COUNT_MAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на мин.
        /// </summary>
        internal static string MIN {
            get {
                return ResourceManager.GetString("MIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ММА.
        /// </summary>
        internal static string MMA {
            get {
                return ResourceManager.GetString("MMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовка.
        /// </summary>
        internal static string PREPARATION {
            get {
                return ResourceManager.GetString("PREPARATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время подготовки.
        /// </summary>
        internal static string PREPARATION_TIME {
            get {
                return ResourceManager.GetString("PREPARATION_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отдых.
        /// </summary>
        internal static string REST {
            get {
                return ResourceManager.GetString("REST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время отдыха.
        /// </summary>
        internal static string REST_TIME {
            get {
                return ResourceManager.GetString("REST_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Раунд.
        /// </summary>
        internal static string ROUND {
            get {
                return ResourceManager.GetString("ROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество раундов.
        /// </summary>
        internal static string ROUND_COUNT {
            get {
                return ResourceManager.GetString("ROUND_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время раунда.
        /// </summary>
        internal static string ROUND_TIME {
            get {
                return ResourceManager.GetString("ROUND_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на сек.
        /// </summary>
        internal static string SEC {
            get {
                return ResourceManager.GetString("SEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор звукового сигнала.
        /// </summary>
        internal static string SELECT_SOUND {
            get {
                return ResourceManager.GetString("SELECT_SOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки.
        /// </summary>
        internal static string SETTINGS {
            get {
                return ResourceManager.GetString("SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Звук.
        /// </summary>
        internal static string SOUND {
            get {
                return ResourceManager.GetString("SOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал за {0} сек до окончания раунда.
        /// </summary>
        internal static string SOUND_BEFORE_STOP_ROUND {
            get {
                return ResourceManager.GetString("SOUND_BEFORE_STOP_ROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал перед началом раунда.
        /// </summary>
        internal static string SOUND_START_ROUND {
            get {
                return ResourceManager.GetString("SOUND_START_ROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал окончания раунда.
        /// </summary>
        internal static string SOUND_STOP_ROUND {
            get {
                return ResourceManager.GetString("SOUND_STOP_ROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип спорта.
        /// </summary>
        internal static string SPORT_TYPE_PICKER_TITLE {
            get {
                return ResourceManager.GetString("SPORT_TYPE_PICKER_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Табата.
        /// </summary>
        internal static string TABATA {
            get {
                return ResourceManager.GetString("TABATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя таймера.
        /// </summary>
        internal static string TIMER_NAME {
            get {
                return ResourceManager.GetString("TIMER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мои таймеры.
        /// </summary>
        internal static string TITLE_MY_TIMER {
            get {
                return ResourceManager.GetString("TITLE_MY_TIMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
