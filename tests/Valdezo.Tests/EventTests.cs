using System;
using Valdezo.Data;
using Valdezo.Scene.EventScene;
using Xunit;
using EventType = Valdezo.Scene.EventScene.EventUtility.EventType;

namespace Valdezo.Tests
{
    /// <summary>Job 16: the open event, a ghost challenge's points and ranking, and when an event counts as running.</summary>
    public class EventTests
    {
        [Fact]
        public void GhostChallengeResultAddsEventPointsAndRanksThePlayer()
        {
            Game.SignIn();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            var open = DataManager.ResponseEventGetopenevent;
            Assert.True(EventUtility.IsNowEvent(open));

            Game.Call(done => ApiManager.Instance.EventGhostResult(new RequestEventGhostResult { EventId = open.ValdezoEvent.Id }, done));
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));

            Assert.Equal(100, DataManager.ResponseEventGhostResult.ValdezoEventGetPoint);
            Assert.Equal(1, DataManager.ResponseEventGhostResult.ValdezoEventRanking);
            Assert.Equal(100, DataManager.ResponseEventGetopenevent.ValdezoEvent.EventTotalPoint);
        }

        [Theory]
        [InlineData(1, -1, 1, EventType.Marathon, true)]
        [InlineData(1, -1, 1, null, true)]
        [InlineData(1, -1, 1, EventType.Ghost, false)]
        [InlineData(1, 1, 2, EventType.Marathon, false)]
        [InlineData(1, -2, -1, EventType.Marathon, false)]
        [InlineData(0, -1, 1, null, false)]
        public void EventRunsOnlyBetweenItsDatesAndForItsType(int id, int startHours, int endHours, EventType? type, bool running)
        {
            var now = DataManager.Instance.GetGameTime();
            var open = new ResponseEventGetopenevent { ValdezoEvent = new ValdezoEvent {
                Id = id, Type = (int)EventType.Marathon,
                StartDate = now.AddHours(startHours).ToString("yyyy-MM-dd HH:mm:ss"), EndDate = now.AddHours(endHours).ToString("yyyy-MM-dd HH:mm:ss") } };

            Assert.Equal(running, EventUtility.IsNowEvent(open, type));
        }
    }
}
