using UnityEngine;

// Builds the pieces the game's prefabs are made of. Art is left out: a picture or a sound is an empty object.
public static class PrefabBuilder
{
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = Child(parent, name);
        child.transform.localPosition = localPosition;
        return child;
    }

    public static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    // a button whose tap sends functionName to target, or to the button itself when target is null
    public static UIButtonMessage Button(GameObject parent, string name, string labelText, GameObject target, string functionName)
    {
        GameObject buttonObj = Child(parent, name);
        UIButtonMessage button = buttonObj.AddComponent<UIButtonMessage>();
        button.target = target;
        button.functionName = functionName;
        Label(buttonObj, "Label", labelText);
        return button;
    }

    // a button prefab that sends its message a moment after the tap; who it calls is set when it is shown
    public static GameObject DelayedButton(string name, string labelText)
    {
        GameObject buttonObj = PrefabAsset.Create(name);
        buttonObj.AddComponent<UIButtonDelayedMessage>();
        Label(buttonObj, "Label", labelText);
        return buttonObj;
    }

    public static UISlider Slider(GameObject parent, string name, GameObject eventReceiver, string functionName)
    {
        UISlider slider = Child(parent, name).AddComponent<UISlider>();
        slider.eventReceiver = eventReceiver;
        slider.functionName = functionName;
        return slider;
    }

    public static UICheckbox Checkbox(GameObject parent, string name, GameObject eventReceiver, string functionName)
    {
        UICheckbox checkbox = Child(parent, name).AddComponent<UICheckbox>();
        checkbox.eventReceiver = eventReceiver;
        checkbox.functionName = functionName;
        return checkbox;
    }

    public static Collider Box(GameObject obj, Vector3 size, bool isTrigger)
    {
        Collider box = obj.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    public static FireDoorAI Door(GameObject obj)
    {
        FireDoorAI door = obj.AddComponent<FireDoorAI>();
        door.doorAnimation = obj.AddComponent<Animation>();
        return door;
    }
}
