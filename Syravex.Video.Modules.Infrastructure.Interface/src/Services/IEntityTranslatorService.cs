/*
 * Declares a registry of IEntityTranslator instances, added with RegisterEntityTranslator and
 * removed with RemoveEntityTranslator. It exposes the same CanTranslate and Translate members as a
 * translator, but without the service argument.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IEntityTranslatorService
    {
        #region Methods
        bool CanTranslate(System.Type targetType, System.Type sourceType);
        bool CanTranslate<TTarget, TSource>();
        object Translate(System.Type targetType, object source);
        TTarget Translate<TTarget>(object source);

        void RegisterEntityTranslator(IEntityTranslator translator);
        void RemoveEntityTranslator(IEntityTranslator translator);
        #endregion Methods
    }
}
