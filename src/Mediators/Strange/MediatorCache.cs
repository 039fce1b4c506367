using System.Collections.Generic;

namespace Alsanor.Strange.Mediators
{
    public class MediatorCache : IMediatorCache
    {
        private readonly Dictionary<IMediatableView, IMediator> _mediators = new Dictionary<IMediatableView, IMediator>();

        public IMediator Get(IMediatableView view)
        {
            IMediator mediator;
            return view != null && _mediators.TryGetValue(view, out mediator) ? mediator : null;
        }

        public void Add(IMediatableView view, IMediator mediator)
        {
            _mediators[view] = mediator;
        }

        public void RemoveByView(IMediatableView view)
        {
            IMediator mediator = Get(view);
            if (mediator == null)
            {
                return;
            }
            _mediators.Remove(view);
            mediator.OnRemove();
        }
    }
}
