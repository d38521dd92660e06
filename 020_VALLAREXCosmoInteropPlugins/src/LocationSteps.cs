/*
 * Holds the query built for one template element: parallel lists, root level first, of filtered
 * XPath steps, bare element names and attribute maps, plus the element's position among its
 * siblings.
 */
using System.Collections.Generic;

internal class LocationSteps
{
    private int mNodePos;

    public List<string> LocationStepsElements = new List<string>();
    public List<string> ElementsSteps = new List<string>();
    public List<Dictionary<string, string>> AttributesListSteps = new List<Dictionary<string, string>>();

    public LocationSteps(int pnodePos)
    {
        mNodePos = pnodePos;
    }

    public int NodePos
    {
        get
        {
            return mNodePos;
        }
    }
}
