/*
 * Each public method makes one call on the shared serialization instance and logs the outcome. The
 * methods come as add, read and remove groups that share one key string per data type, plus save
 * and load pairs for prefs, an XML file and a plain file. The key text must match exactly across a
 * group's methods.
 */
using UnityEngine;
using IxneLor;

/// <summary>
/// Calls to the save data singleton (taken when the object wakes), each tied to a button or similar UI call.
/// </summary>
public class QuickSerializationExample : MonoBehaviour
{
    private sellario_QuickSerialization quickSerializer;

    void Awake()
    {
        // Fetched in Awake, which runs before any UI call on this component, so the other methods
        // use the field without checking it.
        quickSerializer = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
    }

    public void AddStringData()
    {
        // Three numbers kept as one semicolon-separated string; nothing here splits them.
        string stringData = "6;8;9";
        quickSerializer.AddData<string>("Position", stringData);
    }

    public void GetStringData()
    {
        Debug.Log("String from prefs: " + quickSerializer.GetData<string>("Position") + " Type: " + quickSerializer.GetDataType("Position"));
    }

    public void RemoveStringData()
    {
        quickSerializer.RemoveData("Position");
        // IsData is logged right after the removal, so the line shows whether the key is still
        // present; the other remove methods do the same.
        Debug.Log("Remove String from prefs: " + quickSerializer.IsData("Position"));
    }

    public void AddIntData()
    {
        int intData = 666;
        quickSerializer.AddData<int>("IntData", intData);
    }

    public void GetIntData()
    {
        Debug.Log("Int from prefs: " + quickSerializer.GetData<string>("IntData") + " Type: " + quickSerializer.GetDataType("IntData"));
    }

    public void RemoveIntData()
    {
        quickSerializer.RemoveData("IntData");
        Debug.Log("Remove int from prefs: " + quickSerializer.IsData("IntData"));
    }

    public void AddFloatData()
    {
        float floatData = 3.14159f;
        quickSerializer.AddData<float>("FloatData", floatData);
    }

    public void GetFloatData()
    {
        Debug.Log("Float from prefs: " + quickSerializer.GetData<float>("FloatData") + " Type: " + quickSerializer.GetDataType("FloatData"));
    }

    public void RemoveFloatData()
    {
        quickSerializer.RemoveData("FloatData");
        Debug.Log("Remove Float from prefs: " + quickSerializer.IsData("FloatData"));
    }

    public void AddDoubleArray()
    {
        // The literals carry the f suffix, so each is a float widened to double and keeps only
        // float precision.
        double[] doubleArray = new double[2] { 3.14159018f, 1.41419995f };
        quickSerializer.Add1DArray<double>("DoubleArray", doubleArray);
    }

    public void GetDoubleArray()
    {
        double[] getArray = quickSerializer.Get1DArray<double>("DoubleArray");
        // Indexes 0 and 1 directly, so the stored array must hold at least two elements, as
        // AddDoubleArray writes.
        Debug.Log("Double array from prefs: " + getArray[0] + ", " + getArray[1] + " Type: " + quickSerializer.GetDataType("DoubleArray"));
    }

    public void RemoveDoubleArray()
    {
        quickSerializer.RemoveData("DoubleArray");
        Debug.Log("Remove Double Array from prefs: " + quickSerializer.IsData("DoubleArray"));
    }

    public void AddVector2()
    {
        Vector2 vector2 = new Vector2(666.0f, 123.0f);
        quickSerializer.AddData<Vector2>("Vector2", vector2);
    }

    public void GetVector2()
    {
        Vector2 getVector = quickSerializer.GetData<Vector2>("Vector2");

        Debug.Log("Vector2 from prefs: " + getVector.x + ", " + getVector.y + " Type: " + quickSerializer.GetDataType("Vector2"));
    }

    public void RemoveVector2()
    {
        quickSerializer.RemoveData("Vector2");
        Debug.Log("Remove Vector2 from prefs: " + quickSerializer.IsData("Vector2"));
    }

    public void SaveToPrefs()
    {
        // Each storage target has its own save and load pair here: prefs, an XML file and a plain
        // file.
        quickSerializer.SaveToPrefs();

        Debug.Log("Saved data to prefs.");
    }

    public void LoadFromPrefs()
    {
        quickSerializer.LoadFromPrefs();

        Debug.Log("Loaded data from prefs.");
    }

    public void SaveToXML()
    {
        quickSerializer.SaveToXMLFile();

        Debug.Log("Saved data to XML File.");
    }

    public void LoadFromXML()
    {
        quickSerializer.LoadFromXMLFile();

        Debug.Log("Loaded data from XML File.");
    }

    public void SaveToFile()
    {
        quickSerializer.SaveToFile();

        Debug.Log("Saved data to file.");
    }

    public void LoadFromFile()
    {
        quickSerializer.LoadFromFile();

        Debug.Log("Loaded data from file.");
    }
}
