using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Keyboards.Business_Entities
{
    /// <summary>The PC keyboard's identity and extension data, held by the common review object.</summary>
    public partial class ReviewPCKeyboard : ReviewObject
    {
    }

    /// <summary>The USB keyboard's identity and extension data, held by the common review object.</summary>
    public partial class ReviewUsbKeyboard : ReviewObject
    {
    }

    /// <summary>The serial keyboard's identity and extension data, held by the common review object.</summary>
    public partial class ReviewSerialKeyboard : ReviewObject
    {
    }
}
