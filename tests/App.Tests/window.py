#!/usr/bin/env python3
"""Test helper: acts as a window manager would on the display in $DISPLAY.
  window.py list        prints the id and name of each window, one a line
  window.py close ID    sends WM_DELETE_WINDOW to the window with that id"""
import sys
from Xlib import X, display, protocol

d = display.Display()
delete = d.intern_atom("WM_DELETE_WINDOW")
protocols = d.intern_atom("WM_PROTOCOLS")

def windows(w):
    for child in w.query_tree().children:
        name = child.get_wm_name() or ""
        yield child, name if isinstance(name, str) else name.decode("utf-8", "replace")
        yield from windows(child)

if sys.argv[1] == "list":
    for w, name in windows(d.screen().root):
        print(w.id, name)
else:
    w = d.create_resource_object("window", int(sys.argv[2]))
    w.send_event(protocol.event.ClientMessage(window=w, client_type=protocols, data=(32, [delete, X.CurrentTime, 0, 0, 0])), event_mask=X.NoEventMask)
    d.sync()
