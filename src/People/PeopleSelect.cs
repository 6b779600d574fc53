using UnityEngine;
namespace People
{
    public class PeopleSelect : PeopleBase
    {


    }
}
