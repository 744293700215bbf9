using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>A keyboard the user drives the client with.</summary>
    public interface IReviewKeyboard : IReviewObject
    {
    }

    /// <summary>The PC's own keyboard.</summary>
    public interface IReviewPCKeyboard : IReviewKeyboard
    {
    }

    /// <summary>A USB (HID) surveillance keyboard.</summary>
    public interface IReviewUsbKeyboard : IReviewKeyboard
    {
    }

    /// <summary>A serial-port surveillance keyboard.</summary>
    public interface IReviewSerialKeyboard : IReviewKeyboard
    {
    }

    /// <summary>A command typed on the PC keyboard (registered with the keyboard manager).</summary>
    public interface IPCKeyboardCommand : IKeyboardCommand
    {
    }
}
