/*
 * Creates objects by generic type or by Type; the generic form requires a parameterless
 * constructor.
 */
using System;

namespace Alsanor.RoadToGlory.Util
{
    public interface  IInjectionHelper
    {
        T CreateNewAndInject<T> ()where T:new();
        object CreateNewAndInject (Type t);
    }
}
