/*
 * StrangeIoC signal with no parameters, used only for its dispatch.
 */
using strange.extensions.signal.impl;

public class ShowTaskPreviewSignal : Signal
{
}
