/*
 * Base class for commands that talk to the backend, supplying the backend service, request factory
 * and game state parser they share.
 */
using LitJson;
using strange.extensions.command.impl;

using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands
{
	public class PostCommand : Command
	{
		[Inject]
		public IGameStateParser GameStateParser { get; set; }

		[Inject]
		public IBackendService Service { get; set; }

		[Inject]
		public IBackendRequestFactory RequestFactory { get; set; }

		/// <summary>
		/// Subclasses pass a reply's JSON here to update the game state through the injected
		/// parser.
		/// </summary>
		public virtual void ParseResponse(JsonData response)
		{
			GameStateParser.Parse(response);
		}

		protected virtual string CreatePayload()
		{
			// The default payload is an empty JSON object.
			return "{}";
		}
	}
}
