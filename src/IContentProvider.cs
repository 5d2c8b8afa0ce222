using System.Collections.Generic;
using System.IO;

namespace WorkflowRunner.Service {
    /// <summary>
    /// Элемент, который предоставляет ContentProvider
    /// </summary>
    public interface IContentItem {
        string Name { get; set; }
        Stream GetStream();
    }

    /// <summary>
    /// Поставщик контента с XML документами
    /// </summary>
    public interface IContentProvider {
        /// <summary>
        /// Получить список элементов ContentItem
        /// </summary>
        IEnumerable<IContentItem> GetItems { get; }

        /// <summary>
        /// Удалить контентный элемент
        /// </summary>
        /// <param name="item">Элемент для удаления</param>
        void DeleteItem(IContentItem item);
    }
}
