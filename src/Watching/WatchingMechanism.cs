using System.Timers;

namespace WorkflowRunner.Service.Watching {
    /// <summary>
    /// Делегат метода проверки директории
    /// </summary>
    public delegate void WatchMethod();

    /// <summary>
    /// Механизм отслеживания директорий
    /// </summary>
    public sealed class WatchingMechanism
    {
        #region Поля

        // Используется для слежения 
        private readonly Timer timer;

        #endregion

        #region Свойства

        public WatchMethod Watch { get; set; }

        #endregion

        #region Конструктор

        public WatchingMechanism(double interval)
        {
            timer = new Timer(interval);
            timer.Elapsed += (o, e) => Watch();
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запускает выбранный механизм
        /// </summary>
        public void Start()
        {
            timer.Start();
        }

        /// <summary>
        /// Останавливает выбранный механизм
        /// </summary>
        public void Stop()
        {
            timer.Stop();
        }

        #endregion
    }
}
