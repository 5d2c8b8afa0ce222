/*
 * Keeps the proxy connection parameters and turns them into an IWebProxy for calls to the workflow
 * starter service. Load fills every property in one call, and GenerateProxy then reads Type to
 * decide whether a proxy is built at all.
 */
using System;
using System.Net;

namespace WorkflowRunner.Service.Domain
{
    /// <summary>
    /// Параметры для подключения к прокси-серверу
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// With the parameterless constructor Type stays 0, so GenerateProxy returns null until
        /// Load or a setter changes it.
        /// </summary>
        public ProxySettings()
        { }

        /// <summary>
        /// Тип прокси
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Адрес прокси-сервера
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Порт прокси-сервера
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Метод загружающий параметры прокси из параметров конфигурации
        /// </summary>
        public void Load(int useProxy, string address, int port, string proxyUser, string proxyPassword)
        {
            // The values are copied exactly as given, with no range or null checks.
            Type = useProxy;
            Address = address;
            Port = port;
            UserName = proxyUser;
            Password = proxyPassword;
        }

        /// <summary>
        /// Генератор прокси для службы WS-Workflow-Starter
        /// </summary>
        public IWebProxy GenerateProxy()
        {
            switch (Type)
            {
                // Only Type 1 builds a proxy. Explicit credentials are always attached, even when
                // UserName and Password are null, because default credentials are switched off.
                case 1:
                    return new WebProxy(Address, Port)
                               {
                                   UseDefaultCredentials = false,
                                   Credentials = new NetworkCredential
                                       {
                                           UserName = UserName,
                                           Password = Password
                                       }
                               };
                // Any other Type, including the default 0, returns null, and callers have to treat
                // that as no proxy.
                default:
                    return null;
            }
        }
    }
}
