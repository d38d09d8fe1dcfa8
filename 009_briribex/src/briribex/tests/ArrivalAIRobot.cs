/*
 * Registers a robot test that reuses ArrivalPriceRobot, passing "ArrivalAI" to the base
 * constructor and reporting the robot name ArrivalAIRobot.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
[TestGroup(TestType = TestType.Robot, ConfigPath = "data_files/test_conf/RobotMD.conf")]
    public class ArrivalAIRobot : ArrivalPriceRobot
    {
        public ArrivalAIRobot(Dictionary<string, string> param) : base(param, "ArrivalAI")
        {
        }

        protected override string _robot_name => "ArrivalAIRobot";
        
    }
}
