/*
 * Exercises the Number type from a Unity component. Strings set on the component are parsed into
 * Number values, multiplied or divided by float factors, and the results are written to the
 * console through Debug.Log. Start and BtnTapped both run TestNumber, while TestMuli and TestMod
 * run fixed batches of factors against the first string.
 */
using UnityEngine;

public class NumberTest : MonoBehaviour
{

    /// <summary>
    /// Unity serializes public fields, so these defaults can be overridden in the Inspector; the
    /// strings are handed as text to the Number constructor.
    /// </summary>
    public string strNumber1 = "12345";
    public string strNumber2 = "654321";
    /// <summary>
    /// Despite its name this is a float, used as the multiplier in TestNumber; with the defaults
    /// the log shows the product of 12345 and 10.
    /// </summary>
    public float strNumber3 = 10;
    private void Start()
    {
       TestNumber();
    }


    public void BtnTapped(){
        TestNumber();
    }

    public void TestNumber(){
        Number number1 = new Number(strNumber1);
        Number number2 = new Number(strNumber2);
        Number number3 = number1 * strNumber3;
        Debug.Log("==================================================================");
        // Prints both inputs and the product on one line, as in 12345*10=<result>, framed by
        // separator lines so each run stands out in the console.
        Debug.Log(number1.ToString()+"*"+strNumber3 +"=" + number3.ToString());
        Debug.Log("==================================================================");
    }

    public void TestMuli()
    {
        Number number1 = new Number(strNumber1);
        Number number2 = new Number(strNumber2);
        // The factors range from below one, through values between one and ten, up to four digits,
        // to show how multiplying by a float behaves across scales.
        Number number3 = number1 * 0.3f;
        Number number4 = number1 * 0.7f;
        Number number5 = number1 * 1.2f;
        Number number6 = number1 * 1.8f;
        Number number7 = number1 * 3.3f;
        Number number8 = number1 * 3.8f;
        Number number9 = number1 * 88.8f;
        Number number10 = number1 * 888.8f;
        Number number11 = number1 * 8888.8f;
        Debug.Log("======Number1:"+number1);
        Debug.Log("======Number3:"+number3);
        Debug.Log("======Number4:"+number4);
        Debug.Log("======Number5:"+number5);
        Debug.Log("======Number6:"+number6);
        Debug.Log("======Number7:"+number7);
        Debug.Log("======Number8:"+number8);
        Debug.Log("======Number9:"+number9);
        Debug.Log("======Number10:"+number10);
        Debug.Log("======Number11:"+number11);
        Debug.Log("==================================================================");
    }

    public void TestMod(){
        Number number1 = new Number(strNumber1);
        Number number2 = new Number(strNumber2);
        // The divisors grow from 7 to eight digits, so against the default 12345 the last four
        // quotients fall below one in plain arithmetic, starting with 12345 / 77777 ≈ 0.16.
        Number number3 = number1 / 7f;
        Number number4 = number1 / 17f;
        Number number5 = number1 / 77f;
        Number number6 = number1 / 777f;
        Number number7 = number1 / 7777f;
        Number number8 = number1 / 77777f;
        Number number9 = number1 / 777777f;
        Number number10 = number1 / 7777777f;
        Number number11 = number1 / 77777777f;
        Debug.Log("======Number1:"+number1);
        Debug.Log("======Number3:"+number3);
        Debug.Log("======Number4:"+number4);
        Debug.Log("======Number5:"+number5);
        Debug.Log("======Number6:"+number6);
        Debug.Log("======Number7:"+number7);
        Debug.Log("======Number8:"+number8);
        Debug.Log("======Number9:"+number9);
        Debug.Log("======Number10:"+number10);
        Debug.Log("======Number11:"+number11);
        Debug.Log("==================================================================");
    }

   
}
