/*
 * Asks the backend to schedule a practice match of the injected competition type at the injected
 * time. The returned schedule is parsed and added to the schedule model. The caller gets the
 * scheduled match date through SuccessHandler, or the error through ErrorHandler.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheatSchedulePracticeMatch : PostCommand
    {
        [Inject]
        public CompetitionType CompetitionType { get; set;}

        [Inject]
        public long MatchTime { get; set;}

        [Inject]
        public Action<DateTime> SuccessHandler { get; set;}

        [Inject]
        public Action<Exception> ErrorHandler { set; get; }

        [Inject]
        public IPracticeMatchScheduleParser PracticeMatchScheduleParser {get; set;}

        [Inject]
        public IMatchScheduleModel MatchScheduleModel {get; set;}

        public override void Execute()
        {
            Retain();

            var request = RequestFactory.CheatSchedulePracticeMatch(CompetitionType, MatchTime);      
            // The steps run in order: parse, store in the model, notify the caller, then Release.
            // So the caller's handler already sees the new schedule in the model.
            Service.SendRequest(request, response =>
            {
                MatchSchedule schedule = PracticeMatchScheduleParser.Parse(response.AsJson, CompetitionType);
                MatchScheduleModel.AddSchedule(schedule);
                SuccessHandler(schedule.matchDate);
                Release();
            },
            error =>
            {
                // The caller's error handler runs before Fail stops the command sequence.
                ErrorHandler(error);
                Fail();
            });
        }
    }
}
