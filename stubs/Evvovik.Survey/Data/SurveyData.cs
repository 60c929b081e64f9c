// Stands in for the survey library's SurveyData, whose assembly the survey is initialized with.
namespace Evvovik.Survey.Data
{
    public class SurveyData
    {
    }
}
