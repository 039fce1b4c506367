/*
 * Resolves a mediator from three kinds of key: a view instance, a view type, or a resource path
 * string.
 */
using UnityEngine;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
	public interface IMediatorFactory
	{
	    IMediator GetMediator(IMediatableView view);
	    IMediator GetMediatorForViewType(ViewType viewType);
	    IMediator GetMediatorForResourcePath(string resourcePath);
	}
}
