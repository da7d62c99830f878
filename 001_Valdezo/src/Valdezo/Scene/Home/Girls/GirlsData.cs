/*
 * Groups four state objects, for lesson, advance, graduation and detail, into one container. The
 * constructor creates each one, so none of the four properties is null right after construction.
 */
using Valdezo.Scene.Home.Girls.Lesson;
using Valdezo.Scene.Home.Girls.GirlList;
using Valdezo.Scene.Home.Girls.Advance;
using Valdezo.Scene.Home.Girls.Graduation;

namespace Valdezo.Scene.Home.Girls
{
    public class GirlsData
    {
        public GirlLessonData GirlLessonData_ { get; set; }
        public GirlAdvanceData GirlAdvanceData_ { get; set; }
        public GirlGraduationData GirlGraduationData_ { get; set; }
        public GirlDetailData GirlDetailData_ { get; set; }

        public GirlsData()
        {
            GirlLessonData_ = new GirlLessonData();
            GirlAdvanceData_ = new GirlAdvanceData();
            GirlGraduationData_ = new GirlGraduationData();
            GirlDetailData_ = new GirlDetailData();
        }
    }
}
