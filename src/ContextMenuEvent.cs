using System.Drawing;

namespace CaltaZa {
    /// <summary>
    /// 通知ContextMenu处理的代理
    /// </summary>
    /// <param name="selectdReferenceItem"></param>
    /// <param name="location"></param>
    internal delegate void ContextMenuEventHandler(bool selectdReferenceItem, Point location);

    /// <summary>
    /// 编辑器编辑位置改变通知代理
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="offset"></param>
    internal delegate void EditorCarretPositionChangedEventHandler(int row, int column, int offset);

    /// <param name="message"></param>
    /// <param name="compile"></param>
    internal delegate void StringEventHandler(string message, bool compile);

    /// <summary>
    /// Notification with no arguments; handlers learn only that the event fired.
    /// </summary>
    internal delegate void NoArgEventHandler();
}
