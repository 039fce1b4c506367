namespace Alsanor.Strange.Mediators
{
    public interface IMediatorCache
    {
        IMediator Get(IMediatableView view);
        void Add(IMediatableView view, IMediator mediator);
        void RemoveByView(IMediatableView view);
    }
}
