/*
 * Requests profile data for a set of user ids. The ids are packed into a JSON payload and sent
 * through the request factory, and the reply is parsed into a profiles object for the success
 * callback. Errors go to the error callback before the command fails.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using LitJson;

namespace Alsanor.RoadToGlory.Commands
{
    public class LoadUserProfile : PostCommand
    {
        [Inject]
        public string[] UserIDs { get; set; }

        [Inject]
        public Action<UserProfilesVO> SuccessHandler { get; set; }

        [Inject]
        public Action<Exception> ErrorHandler { get; set; }

        [Inject]
        public IUserProfileParser ProfileParser { get; set; }

        /// <summary>
        /// Builds an object holding one array; for example, ids "a" and "b" give
        /// {"user_ids":["a","b"]}. Setting the array type up front makes an empty id list still
        /// serialize as []. A null id array makes the foreach throw.
        /// </summary>
        private static string CreatePayloadWithId(string[] userIDs)
        {
            var payLoad = new JsonData();
            payLoad["user_ids"] = new JsonData();
            payLoad["user_ids"].SetJsonType(JsonType.Array);
            foreach (var userId in userIDs)
            {
                payLoad["user_ids"].Add(userId);
            }
            return payLoad.ToJson();
        }

        public override void Execute()
        {
            Retain();

            string payLoad = CreatePayloadWithId(UserIDs);
            BackendRequest request = RequestFactory.GetUserProfileData(payLoad);
            Service.SendRequest(request, response =>
            {
                var responseAsJson = response.AsJson;
                var result = ProfileParser.Parse(responseAsJson);
                SuccessHandler(result);

                Release();
            }, (error) =>
            {
                ErrorHandler(error);
                Fail();
            });
        }
    }
}
