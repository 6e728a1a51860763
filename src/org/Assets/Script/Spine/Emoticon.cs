/*
 * Names two emoticons with fixed integer values 0 and 1.
 */
using UnityEngine;

public enum Emoticon
{
    ExclamationMark = 0,
    QuestionMark = 1,
}
