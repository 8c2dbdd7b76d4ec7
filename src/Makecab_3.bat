#!/bin/sh
cabwiz Dialpad_Maker_3.inf /cpu sa
