/*
 * Declares a factory contract whose single method yields an IRequestSender; implementations decide
 * construction.
 */
namespace Alsanor.RoadToGlory.Net.Http {
    public interface IRequestSenderFactory {
        IRequestSender CreateRequestSender();
    }
}
