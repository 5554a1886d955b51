#!/usr/bin/env python3
"""Test helper: acts as a window manager would on the display in $DISPLAY.
  window.py list          prints the name of each top-level window, one a line
  window.py close NAME    sends WM_DELETE_WINDOW to the windows whose name contains NAME"""
import sys
from Xlib import X, display, protocol

d = display.Display()
root = d.screen().root
delete = d.intern_atom("WM_DELETE_WINDOW")
protocols = d.intern_atom("WM_PROTOCOLS")

def windows(w):
    for child in w.query_tree().children:
        name = child.get_wm_name()
        if name:
            yield child, name if isinstance(name, str) else name.decode("utf-8", "replace")
        yield from windows(child)

for w, name in windows(root):
    if sys.argv[1] == "list":
        print(name)
    elif sys.argv[2] in name:
        w.send_event(protocol.event.ClientMessage(window=w, client_type=protocols, data=(32, [delete, X.CurrentTime, 0, 0, 0])), event_mask=X.NoEventMask)
d.sync()
