/*
 * Builds a feature tutorial record for each entry of the "tutorials" section. Each record holds
 * the screen the tutorial belongs to, an optional task type and up to four lines of speech. All
 * records are collected first and only then added to the tutorials model.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands.Config
{	
	public class FeatureTutorialsParser : IFeatureTutorialsParser
	{
		[Inject]
		public IFeatureTutorialsModel FeatureTutorialsModel { get; set; }
		
		public void Parse (JsonData json)
		{
			List<FeatureTutorialVO> tutorials = new List<FeatureTutorialVO>();
			foreach (KeyValuePair<string, JsonData> keyValue in json.AsDictionary) 
			{
				IDictionary<string, JsonData> tutorialData = keyValue.Value.AsDictionary;
				// "screen" is required, and it must name a ViewType exactly. A missing key or an
				// unknown name throws, and that aborts the whole section before anything has been
				// added to the model.
				var viewType = (ViewType)Enum.Parse(typeof(ViewType), tutorialData["screen"].ToString());
				
				//Optional field
				JsonData taskTypeData;
				// TryGetValue leaves taskTypeData null when the key is absent, and that null
				// selects TaskType.none.
				tutorialData.TryGetValue("is_task_finished", out taskTypeData);
				var taskType = taskTypeData != null ? (TaskType)Enum.Parse(typeof(TaskType), taskTypeData.ToString()) : TaskType.none;
				
				List<string> speechList = new List<string>();
				int textIndex = 1;
				// Reads text1 through text4 in order and stops at the first number that is
				// missing. For example, an entry with text1, text2 and text4 yields only two
				// speech lines, and any text5 is never read.
				while(textIndex < 5)
				{
					if(tutorialData.ContainsKey("text"+textIndex))
					{
						string text = tutorialData["text"+textIndex].ToString();
						speechList.Add(text);
					}
					else
					{
						break;
					}
					textIndex++;
				}
				
				tutorials.Add(new FeatureTutorialVO
				             {
								Name = keyValue.Key,
								ViewType = viewType,
								TaskType = taskType,
								SpeechList = speechList
							 });
			}
			// The model is filled only after every entry has parsed. A failure anywhere above
			// therefore adds no tutorials at all, rather than only some of them.
			foreach (FeatureTutorialVO tutorial in tutorials) 
			{
				FeatureTutorialsModel.AddFeatureTutorial(tutorial);
			}
		}
		
		public string JsonKey ()
		{
			return "tutorials";
		}
	}
}
