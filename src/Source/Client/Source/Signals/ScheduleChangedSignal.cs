using strange.extensions.signal.impl;

public class ScheduleChangedSignal : Signal
{
}
