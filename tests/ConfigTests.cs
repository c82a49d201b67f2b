/*
 * Checks that GameConfigDataBase serves mission and assistant rows by their string id, serves
 * whole tables, and returns null for an id that is not present.
 */
using Xunit;

namespace Tests
{
    [Collection("Game")]
    public class ConfigTests
    {
        [Fact]
        public void ConfigStoreServesMissionAndAssistantRowsById()
        {
            //main mission "64", as RacingCtrl's AddMission("64")
            MissionConfig mission = GameConfigDataBase.GetConfigData<MissionConfig>("64");
            Assert.NotNull(mission);
            Assert.Equal("64", mission.id);
            Assert.Equal(80, mission.Target);
            Assert.Equal(4900, mission.GetMoeny);
            // The overload with an extra null argument returns the very same row object, not a
            // copy.
            Assert.Same(mission, GameConfigDataBase.GetConfigData<MissionConfig>("64", null));

            //assistant task "29", as CarInfoComponentBase's AddAssistant("29", 1, true)
            TaskAssistantConfig assistant = GameConfigDataBase.GetConfigData<TaskAssistantConfig>("29");
            Assert.NotNull(assistant);
            Assert.Equal(10, assistant.Target);
            Assert.Equal(1, assistant.Initial);

            // For MissionConfig the table returned is the same list object; for
            // TaskAssistantConfig only the row counts are compared.
            Assert.Same(MissionConfig_List.missionconfig_list, GameConfigDataBase.GetConfigDatas<MissionConfig>());
            Assert.Equal(TaskAssistantConfig_List.taskassistantconfig_list.Count, GameConfigDataBase.GetConfigDatas<TaskAssistantConfig>().Count);

            // An unknown id yields null rather than an exception.
            Assert.Null(GameConfigDataBase.GetConfigData<MissionConfig>("999999"));
            Assert.Null(GameConfigDataBase.GetConfigData<TaskAssistantConfig>("999999"));
        }
    }
}
