using System.Windows.Forms;

namespace MelnoNor.Trading
{
    /// <summary>What a message box shows.</summary>
    public class MessageBoxInfo
    {
        public string Message { get; set; }
        public string Caption { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public MessageBoxButtons Buttons { get; set; }
    }

    /// <summary>Shows message boxes, so that a view model doesn't show them itself.</summary>
    public interface IMessageBoxService
    {
        DialogResult ShowMessageBox(MessageBoxInfo info);
    }
}
