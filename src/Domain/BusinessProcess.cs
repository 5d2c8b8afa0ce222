using WorkflowRunner.Service.WorkflowRunService;

namespace WorkflowRunner.Service.Domain
{
    /// <summary>
    /// Класс описывающий бизнес процесс
    /// </summary>
    public class BusinessProcess
    {
        /// <summary>
        /// Логин для доступа к ИС
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Пароль для доступа к ИС
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Токен
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Название бизнес-процесса
        /// </summary>
        public string WorkflowName { get; set; }

        /// <summary>
        /// Список контекстных веб-переменных
        /// </summary>
        public WebData WebData { get; set; }
    }
}
