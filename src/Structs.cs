/*
 * Mutable generic pair and triple with positional properties _1, _2 and _3. The backing fields are
 * hidden from the debugger so only the properties show, and the constructors assign through the
 * properties.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class Tuple<A, B> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private B second;

    public Tuple(A first, B second) {
        _1 = first;
        _2 = second;
    }

    public A _1 {
        get { return first; }
        set { first = value; }
    }

    public B _2 {
        get { return second; }
        set { second = value; }
    }
}

public class Triple<A, B, C> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private A first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private B second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private C third;

    public Triple(A first, B second, C third) {
        _1 = first;
        _2 = second;
        _3 = third;
    }

    public A _1 {
        get { return first; }
        set { first = value; }
    }

    public B _2 {
        get { return second; }
        set { second = value; }
    }

    public C _3 {
        get { return third; }
        set { third = value; }
    }
}
