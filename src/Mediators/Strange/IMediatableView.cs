using System;

namespace Alsanor.Strange.Mediators
{
    public interface IMediatableView
    {
        event Action OnViewDidLoad;
        event Action OnViewRendered;
    }
}
