public enum EularEvaluation { Perfect, Normal }

public delegate void Void_EularDetection_Delegate(EularEvaluation evaluation);

public delegate void Void_None_Delegate();
