using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 26: the native side's answer reaches the plugin request it belongs to, once.</summary>
    public class PluginTests
    {
        [Fact]
        public void PluginAnswerReachesItsRequestOnce()
        {
            PluginManager manager = PluginManager.instance ?? new GameObject("PluginManager").AddComponent<PluginManager>();
            var answers = new List<string>();
            int plugin = manager.LoadPlugin("PluginEarly", null);
            PluginManager.RequestInfo other = manager.CreateRequest(plugin, answers.Add);
            PluginManager.RequestInfo request = manager.CreateRequest(plugin, answer => answers.Add("mine " + answer));
            string message = "{\"requestId\":\"" + request.requestId + "\",\"errorCode\":0,\"result\":\"done\"}";

            manager.SendMessage("ResultPlugin", message);
            manager.SendMessage("ResultPlugin", message);

            Assert.Equal(new[] { "mine done" }, answers);
            Assert.NotEqual(other.requestId, request.requestId);
        }
    }
}
