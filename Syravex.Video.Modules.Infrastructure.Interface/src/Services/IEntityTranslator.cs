/*
 * Declares a single translator that reports whether it can convert between a source and a target
 * type and performs that conversion. Each Translate call also receives the
 * IEntityTranslatorService as an argument.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IEntityTranslator
    {
        #region Methods
        bool CanTranslate(System.Type targetType, System.Type sourceType);
        bool CanTranslate<TTarget, TSource>();
        object Translate(IEntityTranslatorService service,System.Type targetType, object source);
        TTarget Translate<TTarget>(IEntityTranslatorService service,object source);
        #endregion Methods
    }
}
