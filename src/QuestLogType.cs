/*
 * Names quest log kinds, stored as int with none as zero.
 */
using UnityEngine;

public enum QuestLogType : int
{
    none, report, puzzle, safe,puzzleImage,handGame,multiSafe,guiChange
}
