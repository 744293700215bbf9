/*
 * Marks whether a custom event change is an add, an update or a delete, numbered 0 to 2.
 */
namespace Syravex.VideoSolutions.Services.Common
{
    public
    enum
    CustomEventChangeAction
    {
       Add = 0,
       Update = 1,
       Delete = 2
    }
}
